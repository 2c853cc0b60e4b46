/*
 * Pressing E while aiming at a Turret-tagged collider within interactRange toggles its
 * TurretScript on or off.
 */
using UnityEngine;

public class Interaction : MonoBehaviour
{
    public GameObject interactFrom;

    public float interactRange = 20f;
    private GameManager gm;

    void Start()
    {
        gm = FindObjectOfType<GameManager>();
    }

    void Update()
    {
        RaycastHit hit;
        if(Input.GetKeyDown(KeyCode.E))
        {
            if(Physics.Raycast(interactFrom.transform.position, interactFrom.transform.forward, out hit, interactRange))
            {
                if(hit.collider.tag == "Turret")
                {
                    // Requires a TurretScript on the hit object or one of its children.
                    hit.collider.gameObject.GetComponentInChildren<TurretScript>().turretIsOn = !hit.collider.gameObject.GetComponentInChildren<TurretScript>().turretIsOn;
                }
            }
        }
    }
}
