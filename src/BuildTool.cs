/*
 * On left click, raycasts from interactFrom and, if a BuildPlot-tagged collider is hit and money
 * covers turretCost, replaces the plot with objectToPlace and charges for it. It does not read
 * selectedWeapon.
 */
using UnityEngine;

public class BuildTool : MonoBehaviour
{
    public string buildPlotTag = "BuildPlot";
    public GameObject objectToPlace;
    public GameObject turretPrefab;

    public float targetingRange = 100000;

    public GameObject interactFrom;
    public Color plotHighlightColour;
    public Color defaultPlotColour;

    public int turretCost = 150;

    private void Start()
    {
        if(objectToPlace == null)
        objectToPlace = turretPrefab;
    }

    private void Update()
    {
        RaycastHit hit;
        if(Input.GetMouseButtonDown(0))
        {
            if(Physics.Raycast(interactFrom.transform.position, interactFrom.transform.forward, out hit, targetingRange))
            {
                // The check is inclusive: with money 150 and cost 150 the turret is placed and
                // money drops to 0.
                if (hit.collider.tag == buildPlotTag && EconomyManager.instance.money >= turretCost)
                {
                    Instantiate(objectToPlace, hit.collider.transform.position, Quaternion.identity);
                    // Destroying the plot prevents a second build on the same spot and triggers
                    // BuildPlot's hologram cleanup.
                    Destroy(hit.collider.gameObject);
                    EconomyManager.instance.money -= turretCost;
                }
            }
        }
    }
}
