/*
 * Spawns a spore prefab at the boss mushroom's position whenever the boss's spore key reads 1,
 * which the boss holds for a single update every 4 seconds, so one spore appears per cycle.
 */
using UnityEngine;

public class BossSporeGenerator : MonoBehaviour
{
    GameObject boss_Mush;
    Rigidbody2D rigid2D;
    public GameObject boss_Spore;
    public BossMush_Controller bossScript;
    public int b_Mush_Spore;

    // Start is called before the first frame update
    void Start()
    {

        //Rigidbody2D を取得
        rigid2D = GetComponent<Rigidbody2D>();
        boss_Mush = GameObject.Find("boss_mushroom_move1");
        bossScript = boss_Mush.GetComponent<BossMush_Controller>();
        bossScript.GetSporeKeys();
        b_Mush_Spore = bossScript.GetSporeKeys();

    }

    // Update is called once per frame
    void Update()
    {
        bossScript.GetSporeKeys();
        b_Mush_Spore = bossScript.GetSporeKeys();
        if (bossScript.GetSporeKeys() == 1)
        {
            // 出現位置調整用の変数
            Vector3 pos = boss_Mush.transform.position;
            // 生成 
            GameObject effect = Instantiate(boss_Spore);
            // z is set to 0 so the spore sits on the 2D plane regardless of the boss's depth.
            effect.transform.position = new Vector3(pos.x, pos.y, 0);
        }
    }
}
