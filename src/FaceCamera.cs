/*
 * Every 0.1 seconds, turns the object's forward axis toward the main camera.
 */
using UnityEngine;

public class FaceCamera : MonoBehaviour
{
    private void Awake()
    {
        InvokeRepeating("FaceTowardCamera", 0f, 0.1f);
    }

    private void FaceTowardCamera()
    {
        transform.forward = Camera.main.transform.position - transform.position;
    }
}
