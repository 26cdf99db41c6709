using UnityEngine;

/// <summary>
/// Boss spore that removes itself 8 s after starting.
/// </summary>
public class BossSpore_Controller : MonoBehaviour
{
    GameObject boss_Mush;
    Rigidbody2D rigid2D;
    public BossMush_Controller bossScript;
    float sporeDelete_Delta;

    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, 8.0f);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
