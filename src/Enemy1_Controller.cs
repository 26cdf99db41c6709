/*
 * Runs a ground enemy that walks back and forth, turning every 2.5 seconds, until the player is
 * within 3 horizontal units. In range, it shows a warning mark each frame, plays a warning once
 * and lunges toward the player every 1.5 seconds. Eight bullet hits raise the death key, which
 * Update turns into self-destruction after 0.05 seconds while E1_DeathDirector polls it to spawn
 * the death particle.
 */
using UnityEngine;

public class Enemy1_Controller : MonoBehaviour
{
    GameObject player;

    // 攻撃力
    private float e1_attackForce = 230f;

    // 攻撃時の加速度の上限
    private float e1_maxAttackSpeed = 70f;

    // 怯み。移動する為のフォースの大きさ
    private float e1_knockbackForce = 230f;

    // 怯み。加速度の上限
    private float e1_maxKnockBackSpeed = 5f;

    // 移動する為のフォースの大きさ
    private float e1_walkForce = 10f;

    // 加速度の上限
    private float e1_maxWalkSpeed = 0.5f;

    public SpriteRenderer e1_SpriteRender;
    public GameObject exclamation;
    public AudioClip warning_SE;
    public AudioClip damage_SE;
    //AudioSource
    private AudioSource E1_audio;

    // Rigidbody2Dをキャッシュする為の変数
    Rigidbody2D rigid2D;

    // 移動用のdelta
    private float e1_move_Delta;

    // 攻撃用のdelta
    private float e1_attack_Delta;

    // ダメージ用
    private float e1_damage_Delta;

    // 死亡用
    private float e1_death_Delta;

    // 移動データ
    int e1_ActionKey;

    // 移動時に使用するKey
    int e1_MoveKey;

    // HP
    int e1_HP = 8;

    // 攻撃時に使用するKey
    int e1_AudioKey;

    // ダメージに関するKEY
    public int e1_hitKey;

    // 死亡に関するKEY
    public int e1_deathKey;


    public int e1_GethitKey()
    {
        return e1_hitKey;
    }

    public int e1_GetdeathKeys()
    {
        return e1_deathKey;
    }

    // 当たった時に跳ね返る
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            // 230 × -0.6 gives 138 units of force opposite the facing key, pushing the enemy back
            // from the player.
            rigid2D.AddForce(transform.right * e1_knockbackForce * e1_MoveKey * -0.6f);
        }

    }

    // 被弾処理
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Bullet")
        {
            e1_hitKey = 1;
            e1_GethitKey();        // 被弾関係の処理

            E1_audio.PlayOneShot(damage_SE);

            e1_SpriteRender.color = new Color(1.0f, 0.0f, 0.0f, 1.0f); // 色を赤
            
            e1_HP--;

            // HPが0以下になったら死亡
            if (e1_HP <= 0 && e1_deathKey == 0)
            {
                // Guarded by the zero test so that repeated hits after death keep the key at 1;
                // the == 1 checks here and in E1_DeathDirector would miss a 2.
                e1_deathKey++;
                e1_GetdeathKeys();
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // 値の初期化
        e1_ActionKey = 1;
        e1_MoveKey = 1;
        e1_AudioKey = 0;
        //Rigidbody2D を取得
        rigid2D = GetComponent<Rigidbody2D>();
        E1_audio = GetComponent<AudioSource>();
        // Replaces any Inspector-assigned renderer with this object's own SpriteRenderer.
        e1_SpriteRender = GetComponent<SpriteRenderer>();

        player = GameObject.Find("Unitychan_Hundgun1_1");

        // 大きさの調整
        transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
    }

    // Update is called once per frame
    void Update()
    {
       
        if (e1_hitKey == 1)      // 喰らったら
        {
            e1_damage_Delta += Time.deltaTime;
            // The red flash lasts 0.3 seconds from the first hit; further hits during it do not
            // restart the timer.
            if (e1_damage_Delta >= 0.3f)
            {
                e1_SpriteRender.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);   // 色を元に戻す

                // delta,key消去
                e1_hitKey = 0;
                e1_damage_Delta = 0;
            }
        }

        if (e1_deathKey == 1)      // 死亡したら
        {
            e1_death_Delta += Time.deltaTime;

            if (e1_death_Delta >= 0.05f)
            {
                e1_deathKey = 0;
                // Destroy is deferred to the end of the frame, so the remaining Update code still
                // runs once.
                Destroy(gameObject);
                e1_death_Delta = 0;
            }
        }

        // delta増加処理
        e1_move_Delta += Time.deltaTime;
     
        // e1とプレイヤーの距離
        var end = player.transform.position;
        Vector3 distance = end - transform.position;

        // e1とプレイヤーの距離の絶対値で処理
        if (Mathf.Abs(distance.x) <= 3)
        {
            e1_ActionKey = 1;
        }
        if (Mathf.Abs(distance.x) > 3)
        {
            e1_ActionKey = 0;
        }

        if (e1_ActionKey == 0)
        {
            // Clearing the frame counter lets the warning play again on the next approach.
            e1_AudioKey = 0;

            // コンポーネントに格納されている速度を取得
            var speedx = Mathf.Abs(rigid2D.velocity.x);

            //常時左右に動かしておく
            if (e1_move_Delta > 2.5f)
            {
                // Turning flips the key and mirrors the sprite: key -1 gives x scale 1.5, and key
                // 1 gives -1.5.
                e1_MoveKey = e1_MoveKey * -1;
                // 大きさの変更
                transform.localScale = new Vector3(e1_MoveKey * -1.5f, 1.5f, 1.5f);
                e1_move_Delta = 0;
            }


            // The push repeats every frame while speed is below 0.5, so the cap is a per-frame
            // check rather than a clamp on velocity.
            if (speedx < e1_maxWalkSpeed)
            {
                rigid2D.AddForce(transform.right * e1_walkForce * e1_MoveKey);
            }
        }

        // The attack timer advances only here and is not cleared when the player leaves range, so
        // earlier in-range time counts toward the next lunge.
        if (e1_ActionKey == 1)              // レンジ内の時
        {
            e1_AudioKey++;
            // attack_deltaの増加
            e1_attack_Delta += Time.deltaTime;

            // コンポーネントに格納されている速度を取得
            var speedx = Mathf.Abs(rigid2D.velocity.x);

            
            // 出現位置調整用の変数
            Vector3 pos = transform.position;
            // 生成 
            GameObject effect = Instantiate(exclamation);
            effect.transform.position = new Vector3(pos.x + 0.3f * e1_MoveKey, pos.y + 0.3f, 0);
            Destroy(effect.gameObject, 0.03f);


            // The counter is 1 only on the first frame in range, so the warning plays once per
            // approach.
            if (e1_AudioKey == 1)
            {                       // 1回だけ音を鳴らす
                E1_audio.PlayOneShot(warning_SE);
            }


            // 1.5秒経過で攻撃
            if (e1_attack_Delta >= 1.5f)
            {
                // Example: player at distance.x 1.2 gives key 1, x scale -1.5 and a 230 push to
                // the right; a distance of exactly 0 keeps the last key.
                if (distance.x < 0)
                {
                    e1_MoveKey = -1;
                }
                else if (distance.x > 0)
                {
                    e1_MoveKey = 1;
                }
                else if(distance.x == 0)
                {
                    e1_MoveKey = e1_MoveKey;
                }
                // 大きさの変更
                transform.localScale = new Vector3(e1_MoveKey * -1.5f, 1.5f, 1.5f);

                // Speed was sampled before any force this frame; the lunge is skipped only at 70
                // or faster.
                if (speedx < e1_maxAttackSpeed)
                {
                    rigid2D.AddForce(transform.right * e1_attackForce * e1_MoveKey);
                }

                // delta数の初期化
                e1_attack_Delta = 0;
            }
        }
    }
}
