/*
 * Drives the player. The arrow keys set a facing value of 1 or -1, push the body sideways up to a
 * speed cap and mirror the sprite. Up jumps when vertical velocity is zero, and Z plays the shot
 * animation and sound. Collisions with damaging tags play a sound, tint the sprite red and lower
 * HP, and Update restores the colour 0.5 seconds later. The facing value, hit flag, damage timer,
 * sprite renderer and audio source are public, so BulletGenerator and ParticleDamage can read or
 * change them once Start has filled them.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    private float jumpForce = 200f;
    private float runForce = 80f;//進める量
    private float maxRunSpeed = 40f;//最大速度

    GameObject gamedirector;

    GameObject fariy;

    public HPBarCtrl P_HpScript;

    public Fariy_Controller F_Script;

    // Rigidbody2Dをキャッシュするよう変数
    private Rigidbody2D rigid2D;

    public SpriteRenderer P_SpriteRender;

    // Animatorをキャッシュするための変数
    private Animator animator;

    public AudioSource PlayerSound;

    public AudioClip gun_SE;

    public AudioClip damage_SE;

    public AudioClip get_SE;

    public int P_Score;

    /// <summary>
    /// Facing value read by BulletGenerator; it starts at 1, which is right.
    /// </summary>
    public int playerKey = 1;

    public float P_damage_Delta;

    public int f_DeleteKey;

    public int P_hitKey;

    public int GetplayerKey()
    {
        return playerKey;
    }

    public int P_GethitKey()
    {
        return P_hitKey;
    }

    // Start is called before the first frame update
    public void Start()
    {

        gamedirector = GameObject.Find("GameDirector");

        fariy = GameObject.Find("Fariy");

        P_HpScript = gamedirector.GetComponent<HPBarCtrl>();

        P_SpriteRender = GetComponent<SpriteRenderer>();

        // Rigidbody2Dを取得
        rigid2D = GetComponent<Rigidbody2D>();

        animator = GetComponent<Animator>();

        PlayerSound = GetComponent<AudioSource>();

    }

    private void OnCollisionEnter2D(Collision2D collision)
    {

        // Enemy1, n_Mush and b_Mush all have the same effect. P_damage_Delta is not reset here, so
        // a second hit while the sprite is still red ends the tint 0.5 seconds after the first
        // hit.
        if (collision.gameObject.tag == "Enemy1")
        {
            // 被弾した時自機を赤く表示する
            P_hitKey = 1;

            P_GethitKey();

            PlayerSound.PlayOneShot(damage_SE);

            P_SpriteRender.color = new Color(1f, 0, 0, 1f);

            // HPバーが減る
            P_HpScript.HP_Decrease();

        }
        else if (collision.gameObject.tag == "n_Mush")
        {
            P_hitKey = 1;

            P_GethitKey();

            PlayerSound.PlayOneShot(damage_SE);

            P_SpriteRender.color = new Color(1f, 0, 0, 1f);

            P_HpScript.HP_Decrease();


        }
        else if (collision.gameObject.tag == "b_Mush")
        {
            P_hitKey = 1;

            P_GethitKey();

            PlayerSound.PlayOneShot(damage_SE);

            P_SpriteRender.color = new Color(1f, 0, 0, 1f);

            P_HpScript.HP_Decrease();

        }
    }

    // 妖精に触れた時に効果音を鳴らす
    private void OnTriggerEnter2D(Collider2D collision)
    {

        if (collision.gameObject.tag == "Fairy")
        {

            PlayerSound.PlayOneShot(get_SE);

        }
    }

    // 更新処理
    private void Update()
    {

        if (P_hitKey == 1)
        {
            // 被弾してから0.5秒後に元の色に戻す
            P_damage_Delta += Time.deltaTime;

            if (P_damage_Delta >= 0.5f)
            {
                P_SpriteRender.color = new Color(1f, 1f, 1f, 1f);

                P_hitKey = 0;

                P_damage_Delta = 0;

            }
        }

        //Jump
        if (Input.GetKeyDown(KeyCode.UpArrow) && (rigid2D.velocity.y == 0))
        {
            animator.SetTrigger("JumpTrigger");


            rigid2D.AddForce(transform.up * jumpForce);

            animator.speed = 1.0f;

            

        }

        //Shot
        if (Input.GetKeyDown(KeyCode.Z))
        {
            animator.SetTrigger("ShotTrigger");

            PlayerSound.PlayOneShot(gun_SE);

            animator.speed = 1.0f;


        }

        //Right
        if (Input.GetKey(KeyCode.RightArrow))
        {
            playerKey = 1;
        }

        //Left
        if (Input.GetKey(KeyCode.LeftArrow))
        {

            playerKey = -1;
        }



        //trun
        animator.SetTrigger("RunTrigger");

        //Run
        if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.LeftArrow))
        {
            // Force is only added while horizontal speed is under 40. For example, with playerKey
            // -1 each frame adds 80 toward the left until that cap is reached.
            if (Mathf.Abs(rigid2D.velocity.x) < maxRunSpeed)
            {
                rigid2D.AddForce(this.transform.right * playerKey * runForce);
            }

            if (playerKey != 0)
            {
                // A scale x of 1 or -1 mirrors the sprite to face the direction of movement.
                transform.localScale = new Vector3(playerKey, 1, 1);
            }

        }

        GetplayerKey();

    }
}
