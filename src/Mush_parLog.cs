/*
 * Handles particle collisions with an empty handler, so they cause nothing.
 */
using UnityEngine;

public class Mush_parLog : MonoBehaviour
{
    GameObject player;

    void OnParticleCollision(GameObject obj)
    {
    }
}
