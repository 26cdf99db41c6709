using UnityEngine;

/// <summary>
/// Spawns the death particle at the root boss object's position once, when the boss reports its
/// death key as 1.
/// </summary>
public class Boss_DeathDirector : MonoBehaviour
{
    // 親オブジェクト
    GameObject _parent;
    Rigidbody2D rigid2D;
    public GameObject DeathParticle;
    public GameObject b_Mush_Death;
    public BossMush_Controller b_mushScript;

    // Start is called before the first frame update
    void Start()
    {
        rigid2D = GetComponent<Rigidbody2D>();
        // 親オブジェクトの取得
        _parent = transform.root.gameObject;
        // Assumes the boss controller sits on the root object of this hierarchy; otherwise this is
        // null and Update throws.
        b_mushScript = _parent.GetComponent<BossMush_Controller>();
        b_mushScript.mush_GetdeathKeys();
    }

    // Update is called once per frame
    void Update()
    {
        b_mushScript.mush_GetdeathKeys();
        // The death key stays 1 for about 0.05 s before the boss destroys itself, so the director
        // removes itself after the one particle.
        if (b_mushScript.mush_GetdeathKeys() == 1)
        {
            // 死亡時のアニメーション生成
            Vector3 pos = _parent.transform.position;
            GameObject effect = Instantiate(DeathParticle);
            effect.transform.position = new Vector3(pos.x, pos.y, 0.0f);
            Destroy(gameObject);
        }
    }
}
