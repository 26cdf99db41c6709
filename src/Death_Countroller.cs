using UnityEngine;

/// <summary>
/// Death effect object that removes itself 2 seconds after it starts.
/// </summary>
public class Death_Countroller : MonoBehaviour
{
    GameObject enemy1;
    GameObject nomal_Mush;
    GameObject boss_Mush;

    Rigidbody2D rigid2D;

    public Enemy1_Controller e1Script;
    public Mush_Controller n_mushScript;
    public BossMush_Controller b_mushScript;

    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, 2.0f);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
