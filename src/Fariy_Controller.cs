/*
 * Marks a pickup as collected when the player touches it, raising a delete key and a point key and
 * removing the object 0.01 seconds later; Get_Director polls the delete key through GetDeleteKey.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fariy_Controller : MonoBehaviour
{
    GameObject score_text;

    public GameObject GetDirector;
    public ScoreCtrl Score_Script;

    // コンポーネント格納用変数
    Rigidbody2D rigid2D;

    // 消滅カウント
    float delete_Delta;

    // 取得した際の消失値
    public int f_DeleteKey;
    // FariyのPointKey値
    public int f_PointKey;
    // 増減するScore値
    public int P_Score;

    // Determ探し用メソッド
    public int GetDeleteKey()
    {
        return f_DeleteKey;
    }
    public int Getf_PointKey()
    {
        return f_PointKey;
    }

    // プレイヤーが取得した時に消滅
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            // delete値の受け渡し
            f_DeleteKey = 1;
            GetDeleteKey();

            // 起動するとPointKeyが立ち、0.01秒後にオブジェクトが消滅する。
            if (f_DeleteKey == 1)
            {
                f_PointKey = 1;
                Getf_PointKey();
                // The short delay leaves time for components polling in Update to read both keys
                // as 1 before the object is gone.
                Destroy(gameObject, 0.01f);
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        score_text = GameObject.Find("Score");
        //Rigidbody2D を取得
        rigid2D = GetComponent<Rigidbody2D>();

        Score_Script = score_text.GetComponent<ScoreCtrl>();
    }

    // Update is called once per frame
    void Update()
    {
        // The timer keeps running and is reset to zero each time it passes 0.01 seconds while the
        // delete key is 1.
        delete_Delta += Time.deltaTime;
        GetDeleteKey();
        Getf_PointKey();

        // f_Delete数による消滅の遅延処理
        if (delete_Delta >= 0.01f && f_DeleteKey == 1)
        {
            // 探し
            GetDeleteKey();

            //delta数の初期化
            delete_Delta = 0;
        }
    }
}
