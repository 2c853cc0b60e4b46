/*
 * Caches the TurretScript on turretBarrel and the scene's GameManager at start; Update does
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class DevFeatures : MonoBehaviour
{
    public GameObject interactFrom;

    public float placementRange = 150f;

    public GameObject turretBarrel;
    public GameObject targetObject;
    private TurretScript turretScript;

    private GameManager gm;

    private void Start()
    {
        // Requires turretBarrel to be assigned and to carry a TurretScript.
        turretScript = turretBarrel.GetComponent<TurretScript>();
        gm = FindObjectOfType<GameManager>();
    }

    private void Update()
    {
    }
}
