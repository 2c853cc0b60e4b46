/*
 * Makes jumps feel heavier by moving the CharacterController down by extra gravity while falling,
 * or while rising without Space held.
 */
using UnityEngine;

public class BetterJump : MonoBehaviour
{
    public float fallMultiplier = 2.5f;
    public float lowJumpMultiplier = 2f;

    private CharacterController moveScript;

    private void Awake()
    {
        moveScript = GetComponent<CharacterController>();
    }

    private void Update()
    {
        if (moveScript.velocity.y < 0)
        {
            // With fallMultiplier 2.5, this adds 1.5 times gravity while falling.
            moveScript.Move(Vector3.up * Physics.gravity.y * (fallMultiplier - 1) * Time.deltaTime);
        }
        else if (moveScript.velocity.y > 0 && !Input.GetKey(KeyCode.Space))
        {
            moveScript.Move(Vector3.up * Physics.gravity.y * (lowJumpMultiplier - 1) * Time.deltaTime);
        }
    }
}
