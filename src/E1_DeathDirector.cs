using UnityEngine;

/// <summary>
/// Spawns a death particle at the root enemy's position once, when its death key reads 1.
/// </summary>
public class E1_DeathDirector : MonoBehaviour
{
    GameObject _parent;
    Rigidbody2D rigid2D;
    public GameObject DeathParticle;
    public GameObject e1_Death;
    public Enemy1_Controller e1_Script;
    public BossMush_Controller b_mushScript;

    // Start is called before the first frame update
    void Start()
    {
        rigid2D = GetComponent<Rigidbody2D>();
        // 親オブジェクトの取得
        _parent = transform.root.gameObject;
        // Requires Enemy1_Controller on the root object of this hierarchy.
        e1_Script = _parent.GetComponent<Enemy1_Controller>();
        e1_Script.e1_GetdeathKeys();
    }

    // Update is called once per frame
    void Update()
    {
        e1_Script.e1_GetdeathKeys();
        // The key is 1 for the frames until the enemy destroys itself about 0.05 s later, so the
        // director removes itself after the one particle.
        if (e1_Script.e1_GetdeathKeys() == 1)
        {
            // 死亡時のアニメーション生成
            Vector3 pos = _parent.transform.position;
            GameObject effect = Instantiate(DeathParticle);
            effect.transform.position = new Vector3(pos.x, pos.y, 0.0f);
            Destroy(gameObject);
        }
    }
}
