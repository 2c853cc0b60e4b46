/*
 * Moves a thrown boomerang through three states, chosen by GameManager flags and its own returning
 * flag. On the way out it travels from throwPos to target, then it chases returnTarget after
 * hitting something, and when the boomerang isn't unlocked it follows returnTo. A trigger hit
 * sends it back. Catching it on the Player hands it to BoomerangController, restores weapon
 * switching and destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boomerang : MonoBehaviour
{
    private Vector3 target;
    private Transform returnTarget;

    public float boomerangSpeed = 1f;

    [Header("Leave blank for boomerang target")]
    public GameObject returnTo;

    private Vector3 throwPos;
    private float throwOutTimer = 0f;

    public float damage = 50f;

    private GameManager gm;

    [HideInInspector]
    public bool returning = false;

    private void Awake()
    {
        // Falls back first to an object named "Boomerang Target", then to the main camera, so
        // returnTo is never left null.
        gm = FindObjectOfType<GameManager>();

        if(returnTo == null)
        {
            returnTo = GameObject.Find("Boomerang Target");
        }

        if (returnTo == null)
        {
            returnTo = Camera.main.gameObject;
        }
        target = returnTo.transform.position;

        throwPos = transform.position;
    }

    private void Update()
    {
        if(gm.boomerangUnlocked && !returning)
        {
            // throwOutTimer climbs from 0 toward 1 in the throwOut coroutine, so this
            // fixed-endpoint Lerp traces a straight path out to the target.
            transform.position = Vector3.Lerp(throwPos, target, throwOutTimer);
        } else if(gm.boomerangUnlocked && returning)
        {
            // A Lerp from the current position with t = boomerangSpeed * deltaTime closes a fixed
            // fraction of the remaining gap each frame, so it slows as it nears the target.
            transform.position = Vector3.Lerp(transform.position, returnTarget.position, boomerangSpeed * Time.deltaTime);
        } else
        {
            transform.position = Vector3.Lerp(transform.position, returnTo.transform.position, boomerangSpeed * Time.deltaTime);

        }

    }
    
    public void ThrowOut()
    {
        StartCoroutine(throwOut());
    }

    private IEnumerator throwOut()
    {
        gm.canSwitch = false;
        // 100 steps of 0.01 bring the timer to 1. Each wait lasts at least one frame, so at low
        // frame rates the throw takes longer than one second.
        for (int i = 0; i < 100; i++)
        {
            throwOutTimer += 0.01f;
            yield return new WaitForSeconds(0.01f);
        }
    }

    public Vector3 getTarget()
    {
        return target;
    }

    public void returnBoomerang()
    {
        returnTarget = returnTo.transform;
        throwOutTimer = 0f;
    }

    public void setTarget(Transform newTarget)
    {
        target = newTarget.position;
        // Resetting throwPos makes the outward Lerp start from where the boomerang is now.
        throwPos = transform.position;
    }

    public void setTarget(GameObject newTarget)
    {
        target = newTarget.transform.position;
        throwPos = transform.position;
    }

    public void setTarget(Vector3 newTarget)
    {
        target = newTarget;
        throwPos = transform.position;
    }

    private void OnTriggerEnter(Collider other)
    {

        if(other.tag != "Player")
        {
            Rigidbody rb = other.GetComponent<Rigidbody>();
            if (rb != null)
            {
                rb.AddForce(transform.forward * 100f);
            }

            if (other.tag == "Enemy")
            {
                other.GetComponent<Enemy>().TakeDamage(damage);
            }

            // Any non-player contact flips it into the returning state, so it never passes through
            // its first hit.
            returning = true;
            returnBoomerang();
        } else if(other.tag == "Player" && returning)
        {
            returning = false;
            gm.boomerangThrown = false;
            other.GetComponentInChildren<BoomerangController>().ReceiveBoomerang();
            gm.canSwitch = true;
            Destroy(this.gameObject);
        }
        
    }
}
