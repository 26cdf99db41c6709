using UnityEngine;

/// <summary>
/// Ordinary spore removed after 4 s by both the delayed Destroy and the timer.
/// </summary>
public class MushSpore_Controller : MonoBehaviour
{
    GameObject nomal_Mush;
    Rigidbody2D rigid2D;
    public Mush_Controller mushScript;
    float sporeDelete_Delta;

    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, 4.0f);
    }

    // Update is called once per frame
    void Update()
    {
        sporeDelete_Delta += Time.deltaTime;
        if (sporeDelete_Delta >= 4.0f)
        {
            Destroy(gameObject);
        }
    }
}
