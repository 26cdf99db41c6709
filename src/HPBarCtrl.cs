using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds player HP starting at 30 and mirrors it on the slider.
/// </summary>
public class HPBarCtrl : MonoBehaviour
{
    GameObject player;
    public PlayerController playerScript;

    // アタッチ専用
    public Slider _slider;

    // HP数値
    public float Player_Hp = 30;

    //被弾フラグ
    public int hitKey;

    // 喰らった時に動作する
    // 公開メソッド
    public void HP_Decrease()
    {
        // プレイヤーのHPが減少時の処理
        Player_Hp = Player_Hp - 1;

        // Going below zero resets HP to the slider maximum, so the drop after 0 refills the bar
        // instead of going negative.
        if (Player_Hp < 0)
        {
            Player_Hp = _slider.maxValue;
        }

        _slider.value = Player_Hp;
    }

    // プレイヤーが被弾したら変数を送る
    public float GetPlayer_Hp()
    {
        return Player_Hp;
    }

    // Start is called before the first frame update
    void Start()
    {
        //　スライダーを取得
        _slider = GameObject.Find("Slider").GetComponent<Slider>();

        player = GameObject.Find("Unitychan_Hundgun1_1");
        playerScript = player.GetComponent<PlayerController>();
        playerScript.P_GethitKey();

    }

    // Update is called once per frame
    void Update()
    {
        playerScript.P_GethitKey();

    }
}
