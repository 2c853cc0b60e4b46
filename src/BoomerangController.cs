/*
 * Handles the throw input for the boomerang weapon (selectedWeapon 1). A left click raycasts from
 * interactFrom, plays the throw animation, then spawns a Boomerang aimed at the hit point. While
 * that instance exists, this spins it every frame. Boomerang calls ReceiveBoomerang when caught,
 * which restores the held-boomerang animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoomerangController : MonoBehaviour
{
    public GameObject interactFrom;
    public float boomerangThrowRange = 200f;

    public GameObject boomerangPrefab;

    private GameManager gm;

    private Animator boomerangAnimator;

    private GameObject instantiatedBoomerang;

    void Start()
    {
        gm = FindObjectOfType<GameManager>();
        boomerangAnimator = GetComponent<Animator>();
    }

    void Update()
    {
        if(Input.GetMouseButtonDown(0) && gm.boomerangUnlocked && !gm.boomerangThrown && gm.selectedWeapon == 1)
        {
            RaycastHit hit;
            if (Physics.Raycast(interactFrom.transform.position, interactFrom.transform.forward, out hit, boomerangThrowRange))
            {
                StartCoroutine(ThrowBoomerang(hit));
            }
        }

        if(instantiatedBoomerang != null)
        {
            // Spins 15 degrees per frame, not per second. Once the instance is destroyed, Unity's
            // null check stops this.
            instantiatedBoomerang.transform.Rotate(Vector3.up, 15);
        }
    }


    private IEnumerator ThrowBoomerang(RaycastHit hit)
    {
        // Set before the waits, so clicks during the 1.4 second wind-up can't start a second
        // throw.
        gm.boomerangThrown = true;
        boomerangAnimator.SetBool("Throw", true);

        yield return new WaitForSeconds(1f);
        boomerangAnimator.SetBool("HasBoomerang", false);
        boomerangAnimator.SetBool("Throw", false);

        yield return new WaitForSeconds(.4f);
        GameObject boomerangObject = Instantiate(boomerangPrefab, interactFrom.transform.position, Quaternion.identity);
        // The target is the point hit at click time; a target that moves during the wind-up is not
        // tracked.
        boomerangObject.GetComponent<Boomerang>().setTarget(hit.point);
        boomerangObject.GetComponent<Boomerang>().ThrowOut();
        instantiatedBoomerang = boomerangObject;
    }

    public void ReceiveBoomerang()
    {
        boomerangAnimator.SetBool("Throw", false);
        boomerangAnimator.SetBool("HasBoomerang", true);
    }
}
