/*
 * Flies a rocket forward every frame. On its first trigger contact with anything not tagged
 * NoArrowCollision, it throws nearby rigidbodies outward, spawns an explosion effect and removes
 * itself. It lives at most lifetime seconds.
 */
using UnityEngine;

public class RocketScript : MonoBehaviour
{
    public float defaultVelocity = 0.2f;
    public int lifetime = 10;
    public float blastRadius = 3f;
    public float blastForce = 3f;
    public float damage = 30f;
    private GameManager gm;

    private void Awake()
    {
        Destroy(gameObject, lifetime);
        // Requires an object named exactly "Game Manager" that carries a GameManager.
        gm = GameObject.Find("Game Manager").GetComponent<GameManager>();
    }

    private void Update()
    {
        transform.Translate(Vector3.forward * defaultVelocity);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag != "NoArrowCollision")
        {
            Collider[] objectsHit = Physics.OverlapSphere(transform.position, blastRadius);
            foreach (Collider c in objectsHit)
            {
                Rigidbody rb = c.gameObject.GetComponent<Rigidbody>();
                if (rb != null)
                {
                    // With blastForce 3, the force is 600, fading with distance out to
                    // blastRadius.
                    rb.AddExplosionForce(blastForce * 200f, transform.position, blastRadius);
                }
            }
            gm.SpawnExplosionParticle(transform.position);
            Destroy(gameObject);
        }

        // Only the collider the rocket touched takes damage; other enemies in the blast are only
        // pushed. Destroy is deferred, so this check still runs.
        if(other.tag == "Enemy")
        {
            other.GetComponent<Enemy>().TakeDamage(damage);
        }
    }
}
