/*
 * Spawns a spore prefab at the ordinary mushroom's position each time its spore key reads 1; the
 * mushroom holds that key for a single update per spore cycle, so one spore appears per cycle.
 */
using UnityEngine;

public class MushSporeGenerator : MonoBehaviour
{
    GameObject nomal_Mush;
    Rigidbody2D rigid2D;
    public GameObject mush_Spore;
    public Mush_Controller mushScript;
    public int n_Mush_Spore;

    // Start is called before the first frame update
    void Start()
    {

        //Rigidbody2D を取得
        rigid2D = GetComponent<Rigidbody2D>();
        // Found by name once in Start; only that one mushroom is followed.
        nomal_Mush = GameObject.Find("mushroom_move1");
        mushScript = nomal_Mush.GetComponent<Mush_Controller>();
        mushScript.GetMSporeKeys();
        n_Mush_Spore = mushScript.GetMSporeKeys();

    }

    // Update is called once per frame
    void Update()
    {
        mushScript.GetMSporeKeys();
        n_Mush_Spore = mushScript.GetMSporeKeys();
        if (mushScript.GetMSporeKeys() == 1)
        {
            // 出現位置調整用の変数
            Vector3 pos = nomal_Mush.transform.position;
            // 生成 
            GameObject effect = Instantiate(mush_Spore);
            effect.transform.position = new Vector3(pos.x, pos.y, 0);
        }
    }
}
