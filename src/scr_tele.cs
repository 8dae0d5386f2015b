/*
 * Spins about the z axis by dir degrees every frame, not per second.
 */
using UnityEngine;

public class scr_tele : MonoBehaviour
{
    public float dir;

    void Update()
    {
        transform.Rotate(Vector3.forward * dir);
    }
}
