/*
 * Moves a freshly spawned bullet. In Start it reads the facing value (1 or -1) from the
 * BulletGenerator object, mirrors its sprite and pushes itself that way. It is destroyed after
 * 0.31 seconds, or on touching anything not tagged Player.
 */
using UnityEngine;

public class BulletCountroller : MonoBehaviour
{
    // Rigidbody2Dをキャッシュするよう変数
    private Rigidbody2D rigid2D;


    float bulletForce = 450f;
    public BulletGenerator bulletScript;
    

    // バレットのキーを渡す変数
    int bulletKey;

    private void OnTriggerEnter2D(Collider2D collision)
    {

        // The bullet spawns at the player's position, so colliders tagged Player are skipped.
        if (collision.gameObject.tag != "Player")
        {
            Destroy(this.gameObject);
        }


    }

    // Start is called before the first frame update
    void Start()
    {
       


        // Rigidbody2Dを取得
        rigid2D = GetComponent<Rigidbody2D>();

        // BulletGeneratorの取得
        GameObject generator = GameObject.Find("BulletGenerator");

        bulletScript = generator.GetComponent<BulletGenerator>();



        if (Input.GetKeyDown(KeyCode.Z))
        {
            bulletScript.GetpCountroller();

            bulletKey = bulletScript.GetpCountroller();


            // A key of -1 gives scale (-0.4, 0.4, 0.4), which mirrors the sprite, and a force of
            // -450 along transform.right.
            transform.localScale = new Vector3(bulletKey * 0.4f, 0.4f, 0.4f);

            //右
            rigid2D.AddForce(transform.right * bulletForce * bulletKey);

            //消す
            Destroy(gameObject, 0.31f);
        }



    }

    void Update()
    {


    }
}
