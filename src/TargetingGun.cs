/*
 * Lets the player mark or clear one turret target, shared through the GameManager. A left click
 * raycasts from interactFrom and stores the hit object as gm.turretTarget and
 * gm.objectToHighlight, and a right click clears both. UpdateTurretTargets copies that choice into
 * mainTarget on every TurretScript, right after each click and again every two seconds.
 */
using UnityEngine;

public class TargetingGun : MonoBehaviour
{
    public float targetingRange = 100f;
    private GameManager gm;
    public GameObject interactFrom;
    // Start is called before the first frame update
    void Start()
    {
        gm = FindObjectOfType<GameManager>();
        // Repeats every two seconds, so turrets that appear later also pick up the current mark.
        InvokeRepeating("UpdateTurretTargets", 0f, 2f);
    }

    // Update is called once per frame
    void Update()
    {
        RaycastHit hit;
        if(Input.GetMouseButtonDown(0)) {
            if (Physics.Raycast(interactFrom.transform.position, interactFrom.transform.forward, out hit, targetingRange)) {
                gm.turretTarget = hit.collider.gameObject;
                UpdateTurretTargets();
                gm.objectToHighlight = hit.collider.gameObject;
            }
        }
        if (Input.GetMouseButtonDown(1)) {
            gm.turretTarget = null;
            UpdateTurretTargets();
            gm.objectToHighlight = null;
        }
    }

    void UpdateTurretTargets()
    {
        TurretScript[] turrets = FindObjectsOfType<TurretScript>();
        foreach(TurretScript t in turrets)
        {
            if (gm.turretTarget != null)
            {
                t.mainTarget = gm.turretTarget.transform;
            }
            else
            {
                t.mainTarget = null;
            }
                
        }
    }

}
