/*
 * Applies damage when a particle system hits the player: it plays the damage sound, tints the
 * player red, lowers HP through HPBarCtrl and raises the player's hit flag. Update then advances
 * PlayerController's damage timer while the flag is set and clears the tint after 0.5 seconds.
 */
using UnityEngine;

//パーティクルの接触でダメージを与える
public class ParticleDamage : MonoBehaviour
{
    GameObject player;

    GameObject gamedirector;

    public HPBarCtrl P_HpScript;

    public PlayerController P_CtrlScript;

    // Rigidbody2Dをキャッシュするよう変数
    private Rigidbody2D rigid2D;

    public AudioClip damage_SE;

    void Start()
    {

        gamedirector = GameObject.Find("GameDirector");
        P_HpScript = gamedirector.GetComponent<HPBarCtrl>();

        // Rigidbody2Dを取得
        rigid2D = GetComponent<Rigidbody2D>();

        player = GameObject.Find("Unitychan_Hundgun1_1");
        P_CtrlScript = player.GetComponent<PlayerController>();

    }

    private void OnParticleCollision(GameObject obj)
    {

        if (obj.tag == "Player")
        {

            P_CtrlScript.PlayerSound.PlayOneShot(damage_SE);

            P_CtrlScript.P_SpriteRender.color = new Color(1f, 0, 0, 1f);

            // HPバーが減る
            P_HpScript.HP_Decrease();

            P_CtrlScript.P_hitKey = 1;

        }


    }

    // 更新処理
    void Update()
    {
        // 被弾した時自機を赤く表示する

        if (P_CtrlScript.P_hitKey == 1)
        {

            // 被弾してから0.5秒後に元の色に戻す
            P_CtrlScript.P_damage_Delta += Time.deltaTime;

            // PlayerController's Update also adds to this same counter every frame, so both
            // increments count toward 0.5.
            if (P_CtrlScript.P_damage_Delta >= 0.5f)
            {
                P_CtrlScript.P_SpriteRender.color = new Color(1f, 1f, 1f, 1f);

                P_CtrlScript.P_hitKey = 0;

                P_CtrlScript.P_damage_Delta = 0;

            }


        }

    }
}
