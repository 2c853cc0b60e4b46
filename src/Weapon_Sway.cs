/*
 * Sways the held weapon against mouse movement. Each frame the mouse delta times swayAmount,
 * clamped to ±maxAmount, becomes an offset from the starting local position, and the weapon eases
 * toward that offset at smoothAmount per second.
 */
using UnityEngine;

public class Weapon_Sway : MonoBehaviour
{
    public float swayAmount = 0.02f;
    public float smoothAmount = 6f;
    public float maxAmount = 0.04f;
    [HideInInspector]
    public Vector3 initialPosition;

    void Start()
    {
        initialPosition = transform.localPosition;
    }

    void Update()
    {
        float moveX = -Input.GetAxis("Mouse X") * swayAmount;
        float moveY = -Input.GetAxis("Mouse Y") * swayAmount;

        // For example, a Mouse X of 3 gives -0.06, which is clamped to -0.04.
        moveX = Mathf.Clamp(moveX, -maxAmount, maxAmount);
        moveY = Mathf.Clamp(moveY, -maxAmount, maxAmount);

        Vector3 destination = new Vector3(moveX, moveY, 0f);
        transform.localPosition = Vector3.Lerp(transform.localPosition, destination + initialPosition, smoothAmount * Time.deltaTime);
    }
}
