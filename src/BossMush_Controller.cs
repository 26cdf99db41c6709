/*
 * Runs the boss mushroom. More than 3 horizontal units from the player, it walks back and forth.
 * Within range, it shows a warning mark, sounds a warning once and lunges at the player every 2.5
 * seconds. Bullet hits lower HP, flash it red and, at zero HP, raise a death key that Update turns
 * into self-destruction 0.05 seconds later. A spore key is raised every 4 seconds regardless of
 * range, and both keys are polled by other components through the public getters.
 */
using UnityEngine;

public class BossMush_Controller : MonoBehaviour
{
    GameObject player;

    // 攻撃力
    private float boss_attackForce = 230f;

    // 攻撃時の加速度の上限
    private float boss_maxAttackSpeed = 70f;

    // 怯み。移動する為のフォースの大きさ
    private float boss_knockbackForce = 230f;

    // 怯み。加速度の上限
    private float boss_maxKnockBackSpeed = 5f;

    // 移動する為のフォースの大きさ
    private float boss_walkForce = 10f;

    // 加速度の上限
    private float boss_maxWalkSpeed = 0.5f;

    // HP
    private int boss_HP = 30;

    public SpriteRenderer Boss_SpriteRender;
    public GameObject exclamation;
    public AudioClip warning_SE;
    public AudioClip damage_SE;
    //AudioSource
    private AudioSource Boss_audio;

    // Rigidbody2Dをキャッシュする為の変数
    Rigidbody2D rigid2D;

    // 移動用のdelta
    private float boss_move_Delta;

    // 攻撃用のdelta
    private float boss_attack_Delta;

    // 死亡用の
    private float boss_death_Delta;

    // ダメージ用
    private float boss_damage_Delta;

    // 胞子用
    private float boss_spore_Delta;

    // 移動データ
    int boss_ActionKey;

    // 移動時に使用するKey
    int boss_MoveKey;

    // 攻撃時に使用するKey
    int boss_AudioKey;

    // 胞子に関するKEY
    public int boss_SporeKey;

    // ダメージに関するKEY
    public int boss_hitKey;

    // 死亡に関するKEY
    public int boss_deathKey;




    //-----以下メソッド群--->
    // 胞子生成時
    public int GetSporeKeys()
    {
        return boss_SporeKey;
    }
    // ダメージに関してのKEY判定、及び処理
    public int boss_GethitKey()
    {
        return boss_hitKey;
    }
    // 死亡に関するKEY判定、及び処理
    public int mush_GetdeathKeys()
    {
        return boss_deathKey;
    }
    //-----ここまでメソッド群--->

    // 当たった時に跳ね返る
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            // Pushes away from the facing direction: 230 × -0.6 gives 138 units of force opposite
            // the current key.
            rigid2D.AddForce(transform.right * boss_knockbackForce * boss_MoveKey * -0.6f);
        }

    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // 被弾処理
        if (collision.gameObject.tag == "Bullet")
        {
            boss_hitKey = 1;
            boss_GethitKey();        // 被弾関係の処理

            Boss_audio.PlayOneShot(damage_SE);

            Boss_SpriteRender.color = new Color(1.0f, 0.0f, 0.0f, 1.0f); // 色を赤

            //HP単体
            boss_HP--;

            // HPが0以下になったら死亡
            if (boss_HP <= 0 && boss_deathKey == 0)
            {
                // Only the first hit at zero HP raises the key; later hits find it already at 1,
                // so it never reaches 2, which the == 1 tests in Update and Boss_DeathDirector
                // would not match.
                boss_deathKey++;
                mush_GetdeathKeys();
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // 値の初期化
        boss_ActionKey = 1;
        boss_AudioKey = 0;
        boss_MoveKey = 1;

        //Rigidbody2D を取得
        rigid2D = GetComponent<Rigidbody2D>();
        Boss_audio = GetComponent<AudioSource>();
        Boss_SpriteRender = GetComponent<SpriteRenderer>();

        // The player is looked up by name once; Update reads its position every frame, so it must
        // exist when Start runs.
        player = GameObject.Find("Unitychan_Hundgun1_1");

        // 大きさの調整
        transform.localScale = new Vector3(3.7f, 3.7f, 3.7f);
    }

    // Update is called once per frame
    void Update()
    {
        // ダメージに関してのページ
        if (boss_hitKey == 1)      // 喰らったら
        {
            boss_damage_Delta += Time.deltaTime;
            // Hits during the flash set the key to 1 again without resetting the timer, so the red
            // lasts 0.2 seconds from the first hit.
            if (boss_damage_Delta >= 0.2f)
            {
                Boss_SpriteRender.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);   // 色を元に戻す

                // delta,key消去
                boss_hitKey = 0;
                boss_damage_Delta = 0;
            }
        }

        // 死亡に関してのページ
        if (boss_deathKey == 1)      // 死亡したら
        {
            boss_death_Delta += Time.deltaTime;

            if (boss_death_Delta >= 0.05f)
            {
                boss_deathKey = 0;
                // Destroy takes effect after the frame, so the reset and the rest of this Update
                // still run once more.
                Destroy(gameObject);
                boss_death_Delta = 0;
            }
        }

        // 初期値に戻す
        boss_SporeKey = 0;

        // delta増加処理
        boss_move_Delta += Time.deltaTime;
        boss_spore_Delta += Time.deltaTime;

        // ボスとプレイヤーの距離の算出
        var end = player.transform.position;
        Vector3 distance = end - transform.position;

        // ボスとプレイヤーの距離の絶対値で処理
        if (Mathf.Abs(distance.x) <= 3)
        {
            boss_ActionKey = 1;
        }
        if (Mathf.Abs(distance.x) > 3)
        {
            boss_ActionKey = 0;
        }

        if (boss_ActionKey == 0)
        {
            // Clearing the frame counter outside range lets the warning sound play again the next
            // time the player comes close.
            boss_AudioKey = 0;

            // コンポーネントに格納されている速度を取得
            var speedx = Mathf.Abs(rigid2D.velocity.x);

            //常時左右に動かしておく

            if (boss_move_Delta > 10f)
            {
                boss_MoveKey = boss_MoveKey * -1;
                // 大きさの変更
                transform.localScale = new Vector3(boss_MoveKey * -3.7f, 3.7f, 3.7f);
                boss_move_Delta = 0;
            }


            if (speedx < boss_maxWalkSpeed)
            {
                rigid2D.AddForce(transform.right * boss_walkForce * boss_MoveKey);
            }
        }

        if (boss_ActionKey == 1)              // レンジ内の時
        {
            // Counts frames spent in range; only the first in-range frame makes it 1.
            boss_AudioKey++;
            // attack_deltaの増加
            boss_attack_Delta += Time.deltaTime;

            // コンポーネントに格納されている速度を取得
            var speedx = Mathf.Abs(rigid2D.velocity.x);

            // 出現位置調整用の変数
            Vector3 pos = transform.position;
            // 生成 
            GameObject effect = Instantiate(exclamation);
            effect.transform.position = new Vector3(pos.x + 0.3f * boss_MoveKey, pos.y + 0.3f, 0);
            // A new mark is created every frame in range and removed after 0.03 seconds, so it
            // shows only while the boss stays in range.
            Destroy(effect.gameObject, 0.03f);


            if (boss_AudioKey == 1)
            {                       // 1回だけ音を鳴らす
                Boss_audio.PlayOneShot(warning_SE);
            }

            // 2.5秒経過で攻撃
            if (boss_attack_Delta >= 2.5f)
            {

                // Example: player 2 units to the left gives distance.x -2, key -1, x scale 3.7 and
                // a 230 push leftward; at exactly 0 the old key is kept.
                if (distance.x < 0)
                {
                    boss_MoveKey = -1;
                }
                else if (distance.x > 0)
                {
                    boss_MoveKey = 1;
                }
                else if (distance.x == 0)
                {
                    boss_MoveKey = boss_MoveKey;
                }
                // 大きさの変更
                transform.localScale = new Vector3(boss_MoveKey * -3.7f, 3.7f, 3.7f);

                // speedx was sampled before this frame's forces, so the lunge is skipped only if
                // the boss already moves at 70 or faster.
                if (speedx < boss_maxAttackSpeed)
                {
                    rigid2D.AddForce(transform.right * boss_attackForce * boss_MoveKey);
                }

                // delta数の初期化
                boss_attack_Delta = 0;
            }
        }

        // 胞子攻撃
        if (boss_spore_Delta >= 4f)
        {
            // The key was cleared near the top of Update, so it reads 1 from here only until the
            // next boss Update; a generator polling once per frame therefore sees it once per
            // 4-second cycle, whatever the update order.
            boss_SporeKey++;
            GetSporeKeys();

            // delta数の初期化
            boss_spore_Delta = 0;
        }
    }
}
