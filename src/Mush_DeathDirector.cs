using UnityEngine;

/// <summary>
/// Spawns the death particle at the root ordinary mushroom's position once, when its death key reads
/// 1.
/// </summary>
public class Mush_DeathDirector : MonoBehaviour
{
    GameObject _parent;
    Rigidbody2D rigid2D;

    public GameObject DeathParticle;
    public GameObject e1_Death;
    public Enemy1_Controller e1_Script;
    public GameObject n_Mush_Death;
    public Mush_Controller n_mushScript;
    public GameObject b_Mush_Death;
    public BossMush_Controller b_mushScript;

    // Start is called before the first frame update
    void Start()
    {
        rigid2D = GetComponent<Rigidbody2D>();
        // 親オブジェクトの取得
        _parent = transform.root.gameObject;

        // Requires Mush_Controller on the root object; the other public references are not set
        // here.
        n_mushScript = _parent.GetComponent<Mush_Controller>();
        n_mushScript.mush_GetdeathKeys();
    }

    // Update is called once per frame
    void Update()
    {
        n_mushScript.mush_GetdeathKeys();
        // The key stays 1 for about 0.05 s before the mushroom destroys itself, so the director
        // removes itself after the one particle.
        if (n_mushScript.mush_GetdeathKeys() == 1)
        {
            // 死亡時のアニメーション生成
            Vector3 pos = _parent.transform.position;
            GameObject effect = Instantiate(DeathParticle);
            effect.transform.position = new Vector3(pos.x, pos.y, 0.0f);
            Destroy(gameObject);
        }
    }
}
