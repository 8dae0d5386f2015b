/*
 * Keeps the camera at the offset from the player it had at start, and applies it after every
 * Update each frame.
 */
using UnityEngine;

public class Scr_camera : MonoBehaviour
{
    public GameObject player;
    Vector3 offset;
    void Start()
    {
        offset = transform.position - player.transform.position;
    }
    void LateUpdate()
    {
        if (player != null) {
            transform.position = player.transform.position + offset;
        }        
    }
}
