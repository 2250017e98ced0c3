/*
 * Glides its object toward target each frame with SmoothDamp, and destroys the object once it has
 * arrived.
 */
using UnityEngine;

public class ShadowScript : MonoBehaviour
{
    public Vector3 target;
    private Vector3 velocity;

    void Update()
    {
        transform.position = Vector3.SmoothDamp(transform.position, target, ref velocity, 0.1f);
        if (transform.position == target)
            Destroy(gameObject);
    }
}
