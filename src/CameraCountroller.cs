using UnityEngine;

/// <summary>
/// Follows the player each frame, 0.2 above it, keeping the camera's own Z.
/// </summary>
public class CameraCountroller : MonoBehaviour
{
    GameObject player;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("Unitychan_Hundgun1_1");

    }

    // Update is called once per frame
    void Update()
    {
        var end = player.transform.position;

        // カメラ視点
        transform.position = new Vector3(end.x, end.y + 0.2f, transform.position.z);
    }
}
