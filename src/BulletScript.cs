/*
 * Moves a bullet forward every frame, pushes rigidbodies it passes through and damages enemies. It
 * removes its parent object after lifetime seconds.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour
{
    public float defaultVelocity = 10f;
    public int lifetime = 10;
    public float forceApplied = 30f;
    public float damage = 10f;

    private void Awake()
    {
        // Destroys the parent, not this object, so the bullet must be instantiated under a parent.
        Destroy(transform.parent.gameObject, lifetime);
    }

    private void Update()
    {
        // Moves defaultVelocity units per frame, not per second. The bullet is not destroyed on a
        // hit and keeps flying.
        transform.Translate(Vector3.forward * defaultVelocity);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag != "NoArrowCollision")
        {
            Rigidbody rb = other.GetComponent<Rigidbody>();
            if (rb != null)
            {
                rb.AddForce(transform.forward * forceApplied);
            }
        }
        if(other.tag == "Enemy")
        {
            other.GetComponent<Enemy>().TakeDamage(damage);
        }
    }
}
