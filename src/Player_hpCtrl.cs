using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows HPBarCtrl's HP as text each frame, always with a fixed maximum of 30.
/// </summary>
public class Player_hpCtrl : MonoBehaviour
{
    GameObject P_HP;
    GameObject director;

    public HPBarCtrl HPBarScript;

    //HP変数（現状はHPBarCtrlから持ってくる）
    public float Player_Hp;

    // Start is called before the first frame update
    void Start()
    {
        // HPバーを取得
        P_HP = GameObject.Find("Player_hp");
        // Needs an object named "GameDirector" carrying HPBarCtrl, and one named "Player_hp" with
        // a Text.
        director = GameObject.Find("GameDirector");
        HPBarScript = director.GetComponent<HPBarCtrl>();

    }

    // Update is called once per frame
    void Update()
    {
        HPBarScript.GetPlayer_Hp();

        // HPバーのメモリを都度入れ替える。
        // bollean判定で入れ替えると云う案もあるが現状ここに変数を置くので却下実装状態。
        P_HP.GetComponent<Text>().text = "HP " + HPBarScript.Player_Hp.ToString() + "/30";
        
    }
}
