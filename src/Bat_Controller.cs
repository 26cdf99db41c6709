/*
 * Drives a flying enemy with physics forces. It turns around every three seconds and is pushed
 * sideways each frame while under a small horizontal speed cap. Every 0.2 seconds it gets an
 * upward push while under a vertical cap. Two timers accumulated in Update govern turning and
 * flapping independently.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Bat_Controller : MonoBehaviour
{
    // 飛行。移動する為のフォースの大きさ
    float flyForce = 15f;

    // 横移動。移動する為のフォースの大きさ
    float moveForce = 10f;

    // 飛行。加速度の上限
    float maxFlySpeed = 2f;

    // 横移動。加速度の上限
    float maxMoveSpeed = 0.5f;

    // Rigidbody2Dをキャッシュする為の変数
    Rigidbody2D rigid2D;

    // 横移動用のdelta
    float bat_move_Delta;

    // 飛行用のdelta
    float bat_fly_Delta;

    // 横移動データ
    int bat_MoveKey;

    // 飛行データ
    int bat_FlyKey;

    void Start()
    {
        // 値の初期化
        bat_MoveKey = 1;
        bat_FlyKey = 0;

        //Rigidbody2D を取得
        rigid2D = GetComponent<Rigidbody2D>();

        // 大きさの調整
        transform.localScale = new Vector3(-3.0f, 3.0f, 3.0f);

        // 飛ぶ力
        rigid2D.AddForce(transform.up * flyForce * 1.0f);
    }

    void Update()
    {
        // deltaの増加
        bat_move_Delta += Time.deltaTime;
        bat_fly_Delta += Time.deltaTime;
        Debug.Log(bat_fly_Delta);

        // コンポーネントに格納されている速度を取得
        float speedx = Mathf.Abs(rigid2D.velocity.x);
        // Absolute values let each cap apply whichever way the body is moving.
        float speedy = Mathf.Abs(rigid2D.velocity.y);

        // 3秒経過で往復
        if(bat_move_Delta > 3.0f)
        {
            // 一つ目のif(移動)
            // 大きさの変更
            bat_MoveKey = bat_MoveKey * -1;
            // Mirrors the sprite to the new heading: key 1 gives x scale -3, as set in Start, and
            // key -1 gives 3.
            transform.localScale = new Vector3(bat_MoveKey * -3.0f, 3.0f, 3.0f);
            // deltaの初期化
            bat_move_Delta = 0;
        }

        // 左右移動
        if (speedx < maxMoveSpeed)
        {
            rigid2D.AddForce(transform.right *moveForce * bat_MoveKey);
        }
        // 飛行
        if (bat_fly_Delta >= 0.2f)
        {
            // 二つ目のif(飛行)
            if (speedy < maxFlySpeed)
            {
                rigid2D.AddForce(transform.up * flyForce * 1.0f);
            }
            // The timer resets even when the push is skipped, so vertical speed is rechecked only
            // every 0.2 seconds.
            bat_fly_Delta = 0;
        }
        // 飛行と移動は別々の処理の為、それぞれの速度を独立して管理する。
        //      speedy < maxFlySpeed, speedx < maxMoveSpeed
    }
}
