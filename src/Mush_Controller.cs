/*
 * Runs a mushroom that never walks. With the player more than 4.5 units away horizontally, it
 * flips its facing every 1.5 seconds. Within range, it faces the player each frame, shows a
 * warning mark, plays a warning once and raises a spore key every 3 seconds for one update, which
 * MushSporeGenerator polls. Bullet hits flash it red for 0.2 seconds, and after eight hits a death
 * key polled by Mush_DeathDirector is raised, which Update turns into self-destruction 0.05
 * seconds later.
 */
using UnityEngine;

public class Mush_Controller : MonoBehaviour
{
    GameObject player;

    // 怯み。移動する為のフォースの大きさ
    private float mush_knockbackForce = 230f;

    // 怯み。加速度の上限
    private float mush_maxKnockBackSpeed = 10f;

    // HP
    int mush_HP = 8;

    public SpriteRenderer mush_SpriteRender;
    public GameObject exclamation;
    public AudioClip warning_SE;
    public AudioClip damage_SE;
    //AudioSource
    private AudioSource Mush_audio;

    // Rigidbody2Dをキャッシュする為の変数
    Rigidbody2D rigid2D;

    // 移動用のdelta
    private float mush_move_Delta;

    // 攻撃用のdelta
    private float mush_attack_Delta;

    // 死亡用の
    private float mush_death_Delta;

    // ダメージ用
    private float mush_damage_Delta;

    // 胞子用
    private float mush_spore_Delta;

    // 攻撃時に使用するKey
    int mush_AudioKey;

    // 移動時に使用するKey
    int mush_MoveKey;

    // 移動データ
    int mush_ActionKey;

    // 胞子に関するKEY
    public int mush_SporeKey;

    // ダメージに関するKEY
    public int mush_hitKey;

    // 死亡に関するKEY
    public int mush_deathKey;

    // 胞子生成時
    public int GetMSporeKeys()
    {
        return mush_SporeKey;
    }
    // ダメージに関してのKEY判定、及び処理
    public int mush_GethitKey()
    {
        return mush_hitKey;
    }
    // 死亡に関するKEY判定、及び処理
    public int mush_GetdeathKeys()
    {
        return mush_deathKey;
    }

    // 当たった時に跳ね返る
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player" )
        {
            // The -0.2 factor gives 230 × 0.2 = 46 units of force opposite the facing key.
            rigid2D.AddForce(transform.right * mush_knockbackForce * mush_MoveKey * -0.2f);
        }

    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // 被弾処理
        if (collision.gameObject.tag == "Bullet")
        {
            mush_hitKey = 1;
            mush_GethitKey();        // 被弾関係の処理

            Mush_audio.PlayOneShot(damage_SE);

            mush_SpriteRender.color = new Color(1.0f, 0.0f, 0.0f, 1.0f); // 色を赤

            //HP単体
            mush_HP--;

            // HPが0以下になったら死亡
            if (mush_HP <= 0 && mush_deathKey == 0)
            {
                // The zero guard keeps the key at 1 on later hits, so the == 1 tests in Update and
                // Mush_DeathDirector still match.
                mush_deathKey++;
                mush_GetdeathKeys();
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // 値の初期化
        mush_ActionKey = 1;
        mush_MoveKey = 1;
        mush_AudioKey = 0;
        // Starting the spore timer at 3 makes the first spore come on the first frame the player
        // is in range instead of 3 seconds later.
        mush_spore_Delta = 3;

        //Rigidbody2D を取得
        rigid2D = GetComponent<Rigidbody2D>();
        Mush_audio = GetComponent<AudioSource>();
        mush_SpriteRender = GetComponent<SpriteRenderer>();

        player = GameObject.Find("Unitychan_Hundgun1_1");

        // 大きさの調整
        transform.localScale = new Vector3(3.0f, 3.0f, 3.0f);
    }

    // Update is called once per frame
    void Update()
    {
        // ダメージに関してのページ
        if (mush_hitKey == 1)      // 喰らったら
        {
            mush_damage_Delta += Time.deltaTime;
            // Further hits during the flash don't restart the timer, so the red lasts 0.2 seconds
            // from the first one.
            if (mush_damage_Delta >= 0.2f)
            {
                mush_SpriteRender.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);   // 色を元に戻す

                // delta,key消去
                mush_hitKey = 0;
                mush_damage_Delta = 0;
            }
        }

        // 死亡に関してのページ
        if (mush_deathKey == 1)      // 死亡したら
        {
            mush_death_Delta += Time.deltaTime;

            if (mush_death_Delta >= 0.05f)
            {
                mush_deathKey = 0;
                Destroy(gameObject);
                mush_death_Delta = 0;
            }
        }

        // 初期値に戻す
        mush_SporeKey = 0;

        // delta増加処理
        mush_move_Delta += Time.deltaTime;

        // キノコとプレイヤーの距離の算出
        var end = player.transform.position;
        Vector3 distance = end - transform.position;

        // キノコとプレイヤーの距離の絶対値で処理
        if (Mathf.Abs(distance.x) <= 4.5)
        {
            mush_ActionKey = 1;
        }
        if (Mathf.Abs(distance.x) > 4.5)
        {
            mush_ActionKey = 0;
        }

        if (mush_ActionKey == 0)
        {
            mush_AudioKey = 0;

            //常時左右に向きを変えておく
            if (mush_move_Delta > 1.5f)
            {
                // Outside range only the facing changes; no force is added, so the mushroom turns
                // in place.
                mush_MoveKey = mush_MoveKey * -1;
                // 大きさの変更
                transform.localScale = new Vector3(mush_MoveKey * -3.0f, 3.0f, 3.0f);
                mush_move_Delta = 0;
            }
        }

        // Spore time accumulates only while the player is in range, so leaving pauses the 3-second
        // countdown.
        if (mush_ActionKey == 1)              // レンジ内の時
        {
            // The counter is 1 only on the first in-range frame, so the warning sound plays once
            // per approach and can play again after the player leaves.
            mush_AudioKey++;
            // attack_deltaの増加
            mush_attack_Delta += Time.deltaTime;
            // spore_deltaの増加
            mush_spore_Delta += Time.deltaTime;

            // 出現位置調整用の変数
            Vector3 pos = transform.position;
            // 生成 
            GameObject effect = Instantiate(exclamation);
            effect.transform.position = new Vector3(pos.x + 0.3f * mush_MoveKey, pos.y + 0.3f, 0);
            Destroy(effect.gameObject, 0.03f);


            if (mush_AudioKey == 1)
            {                       // 1回だけ音を鳴らす
                Mush_audio.PlayOneShot(warning_SE);
            }

            // Example: player at distance.x -1 gives key -1 and x scale 3; at exactly 0 the
            // previous facing is kept.
            if (distance.x < 0)
            {
                mush_MoveKey = -1;
            }
            else if (distance.x > 0)
            {
                mush_MoveKey = 1;
            }
            else if (distance.x == 0)
            {
                mush_MoveKey = mush_MoveKey;
            }
            // 大きさの変更
            transform.localScale = new Vector3(mush_MoveKey * -3.0f, 3.0f, 3.0f);

            // 3秒経過で胞子攻撃
            if (mush_spore_Delta >= 3f)
            {
                // Cleared to 0 near the top of each Update, the key reads 1 only until the next
                // mushroom update, so a generator polling once per frame spawns one spore per
                // cycle.
                mush_SporeKey++;
                GetMSporeKeys();
                // delta数の初期化
                mush_spore_Delta = 0;
            }
        } 
    }
}
