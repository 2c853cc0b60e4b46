using UnityEngine;

/// <summary>
/// Drives the player's CharacterController each frame. It applies walking or sprinting movement
/// relative to facing, then a separate vertical move for jumping and gravity. Gravity is scaled by
/// 5. Escape quits, and falling below y = -10 reloads the scene.
/// </summary>
public class playerMovementScript : MonoBehaviour
{
    public CharacterController controller;

    public float speed = 12f;
    private float walkSpeed;
    private float runSpeed;

    public float gravity = -9.81f;
    public float jumpHeight = 3f;

    [HideInInspector]
    public Vector3 velocity;

    public Transform groundCheck;

    public LayerMask canJumpOnLayer;

    private bool isGrounded;
    public float groundDistance = 0.4f;

    [HideInInspector]
    public float xValue;
    [HideInInspector]
    public float zValue;

    GameManager gm;

    private void Start()
    {
        gm = FindObjectOfType<GameManager>();
        walkSpeed = speed;
        runSpeed = speed * 2;
    }

    private void Update()
    {
        isGrounded = Physics.CheckSphere(groundCheck.position, groundDistance, canJumpOnLayer);

        if (isGrounded && velocity.y < 0f)
        {
            // A small constant downward speed keeps the controller pressed to the ground, so
            // isGrounded stays true on slopes and steps.
            velocity.y = -2f;
        }

        float x = Input.GetAxis("Horizontal");
        float z = Input.GetAxis("Vertical");
        xValue = x;
        zValue = z;

        Vector3 move = transform.right * x + transform.forward * z;

        controller.Move(move * speed * Time.deltaTime);

        if(Input.GetKeyDown(KeyCode.Space) && isGrounded)
        {
            // Gravity is scaled by 5 here and in the fall below, so the peak still equals
            // jumpHeight. For 3 and -9.81 this gives sqrt(294.3), about 17.2 units per second.
            velocity.y = Mathf.Sqrt(jumpHeight * -2f * gravity * 5);
        }
        velocity.y += gravity * Time.deltaTime * 5;
        controller.Move(velocity * Time.deltaTime);

        // Sprint starts only on the frame Shift goes down while S isn't held, so pressing Shift
        // while backing up never sprints. The new speed applies from the next frame.
        if(Input.GetKeyDown(KeyCode.LeftShift) && !Input.GetKey(KeyCode.S))
        {
            speed = runSpeed;
        } else if(Input.GetKeyUp(KeyCode.LeftShift))
        {
            speed = walkSpeed;
        }

        if(Input.GetKeyDown(KeyCode.Escape))
        {
            GameManager.instance.QuitApplication();
        }

        // A fall below y = -10 reloads the scene as a respawn.
        if(transform.position.y < -10f)
        {
            gm.ReloadScene();
        }
    }
}
