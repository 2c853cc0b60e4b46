/*
 * Walks an enemy along the children of the object tagged "Path", in child order, and pays out
 * moneyPerKill when it dies. Reaching the end costs a life.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public float health = 50f;

    private GameObject path;
    private Transform currentNode;
    private int currentNodeIndex = 0;

    public float speed = 10f;

    public int moneyPerKill = 25;

    private void Awake()
    {
        path = GameObject.FindGameObjectWithTag("Path");
    }

    public void TakeDamage(float amount)
    {
        health -= amount;

        // Only the hit that takes health from above 0 to 0 or below calls Die. Destroy is
        // deferred, so this stops a second hit in the same frame from paying twice. For example,
        // health 10 hit by 15 becomes -5 and dies; a further hit of 10 gives -15 + 10 = -5, which
        // is not above 0.
        if(health <= 0f && health + amount > 0f)
        {
            Die();
        }
    }

    public void Die()
    {
        EconomyManager.instance.money += moneyPerKill;
        Destroy(gameObject);
    }

    private void getNextNode()
    {
        // Past the last child, the enemy is counted as let through and removed; currentNode stays
        // null, so Update returns.
        if (currentNodeIndex >= path.transform.childCount) 
        {
            EconomyManager.instance.letEnemyThrough();
            Destroy(gameObject);
            return;
        }

        currentNode = path.transform.GetChild(currentNodeIndex);
        currentNodeIndex++;
    }

    private void Update()
    {
        if (currentNode == null)
        {
            getNextNode();
        }

        if(currentNode == null)
        {
            return;
        }

        float distanceThisFrame = speed * Time.deltaTime;

        // Uses localPosition against the node's world position; the two match because EnemySpawner
        // instantiates enemies without a parent.
        Vector3 directionTaken = currentNode.position - transform.localPosition;

        // Clearing the node when it is within one step makes the next frame fetch the following
        // one. At speed 10 and 0.02 s frames, that step is 0.2 units.
        if(directionTaken.magnitude <= distanceThisFrame)
        {
            currentNode = null;
            return;
        }

        transform.Translate(directionTaken.normalized * distanceThisFrame, Space.World);

        Quaternion rot = Quaternion.LookRotation(directionTaken);
        transform.rotation = Quaternion.Lerp(transform.rotation, rot, 5 * Time.deltaTime);
    }
}
