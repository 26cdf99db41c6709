/*
 * Spawns a bullet at the player when Z is pressed. Before spawning, it copies the player's facing
 * value from PlayerController into pCountroller. Each new bullet reads that value in its Start to
 * pick its direction, so it has to be set before Instantiate.
 */
using UnityEngine;

public class BulletGenerator : MonoBehaviour
{
    public PlayerController anotherScript;


    GameObject player;

    // プレハブを格納する変数
    public GameObject bulletPrefab;

    // Rigidbody2Dをキャッシュするよう変数
    private Rigidbody2D rigid2D;

    public float bullet_Delta;

    public int pCountroller = 1;


    public int GetpCountroller()
    {
        return pCountroller;
    }




    // Start is called before the first frame update
    void Start()
    {

        // Rigidbody2Dを取得
        rigid2D = GetComponent<Rigidbody2D>();

        // Assumes an object with exactly this name exists when Start runs.
        player = GameObject.Find("Unitychan_Hundgun1_1");

        anotherScript = player.GetComponent<PlayerController>();

    }

    void Update()
    {
        
        bullet_Delta += Time.deltaTime;



        if (Input.GetKeyDown(KeyCode.Z))
        {
            anotherScript.GetplayerKey();

            // Only 1 and -1 are copied; any other value leaves the previous direction in place.
            if (anotherScript.GetplayerKey() == 1)
            {
                pCountroller = 1;

                GetpCountroller();
            }
            else if (anotherScript.GetplayerKey() == -1)
            {
                pCountroller = -1;

                GetpCountroller();
            }
            else
            {
                pCountroller = pCountroller;

                GetpCountroller();
            }


            //プレイヤー位置のxy座標を取得
            Vector3 playerPos = player.transform.position;

            // プレハブからインスタンスを生成
            GameObject bullet = Instantiate(bulletPrefab);

            //Unitychan手の位置xy座標おくる
            bullet.transform.position = new Vector3(playerPos.x, playerPos.y + 0.08f, 0);

            // bullet_Delta counts seconds since the last shot and restarts from zero here.
            bullet_Delta = 0.0f;
        }




    }
}
