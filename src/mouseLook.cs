/*
 * First-person mouse look: horizontal mouse motion turns the player body, and vertical motion
 * tilts this object's pitch, clamped to ±90 degrees.
 */
using UnityEngine;

public class mouseLook : MonoBehaviour
{
    public float mouseSensitivity = 100f;
    public Transform playerBody;

    float xRotation = 0f;

    private void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    private void Update()
    {
        // Sensitivity is divided by 20, so the default of 100 gives 5 degrees per unit of axis
        // input.
        float mouseX = Input.GetAxis("Mouse X") * mouseSensitivity / 20f;
        float mouseY = Input.GetAxis("Mouse Y") * mouseSensitivity / 20f;

        playerBody.Rotate(Vector3.up * mouseX);

        // Subtracting makes moving the mouse up tilt the view up.
        xRotation -= mouseY;
        xRotation = Mathf.Clamp(xRotation, -90f, 90f);

        transform.localRotation = Quaternion.Euler(xRotation, 0f, 0f);
    }
}
