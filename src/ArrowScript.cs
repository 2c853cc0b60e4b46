/*
 * Fires a Rigidbody projectile forward once at start. On its first trigger contact with anything
 * not tagged NoArrowCollision, it leaves a staticArrow copy at its pose and removes itself, and an
 * Enemy it touches takes damage.
 */
using UnityEngine;

public class ArrowScript : MonoBehaviour
{
    private Rigidbody rb;
    public float velocity = 1f;
    public float damage = 15f;
    public GameObject staticArrow;

    public Vector3 COMOffset;

    private void Start()
    {
        rb = GetComponent<Rigidbody>();
        rb.centerOfMass = COMOffset;
        rb.AddRelativeForce(new Vector3(0f, 0f, velocity), ForceMode.VelocityChange);
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag != "NoArrowCollision")
        {
            if(other.gameObject.layer != 10)
            {
                GameObject obj = Instantiate(staticArrow, transform.position, transform.rotation, other.transform);
                Vector3 localScale = obj.transform.localScale;
                // Dividing by the parent's local scale cancels the parent's stretch, so the stuck
                // arrow keeps its prefab size. For example, a parent scaled (2, 1, 4) gives a unit
                // arrow a local scale of (0.5, 1, 0.25).
                localScale.x = localScale.x / obj.transform.parent.localScale.x;
                localScale.y = localScale.y / obj.transform.parent.localScale.y;
                localScale.z = localScale.z / obj.transform.parent.localScale.z;
                obj.transform.parent = other.transform;
                obj.transform.localScale = localScale;
            } 
            else
            {
                // Objects on layer 10 get a free-standing arrow with no parent.
                Instantiate(staticArrow, transform.position, transform.rotation);
            }

            Destroy(gameObject);
        }

        // Destroy takes effect at the end of the frame, so this damage check still runs after the
        // call above.
        if(other.tag == "Enemy")
        {
            other.GetComponent<Enemy>().TakeDamage(damage);
        }

        
    }
}
