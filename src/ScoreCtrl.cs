/*
 * Adds 10 points each time Get_Director raises its getKey flag, and shows the total in the Score
 * text every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreCtrl : MonoBehaviour
{
    private GameObject Score;
    GameObject director;
    public GameObject Getdirector;
    public HPBarCtrl HPBarScript;
    public Get_Director Get_Script;

    public int P_Score;

    void Start()
    {
        Score = GameObject.Find("Score");
        director = GameObject.Find("GameDirector");
        Getdirector = GameObject.FindGameObjectWithTag("GetDirector");
        HPBarScript = director.GetComponent<HPBarCtrl>();
        Get_Script = Getdirector.GetComponent<Get_Director>();
    }

    void Update()
    {
        Get_Script.GetgetKey();
        if(Get_Script.GetgetKey()==1)
        {
            P_Score += 10;
            // Clearing the flag consumes it, so one pickup adds 10 only once instead of every
            // frame.
            Get_Script.getKey = 0;
        }

        Score.GetComponent<Text>().text = "Score: " + P_Score.ToString();
    }
}
