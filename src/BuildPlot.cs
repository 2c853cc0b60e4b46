/*
 * Highlights a build plot and shows a turret hologram while the cursor is over it with the build
 * tool (weapon 3) selected.
 */
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;

public class BuildPlot : MonoBehaviour
{
    private GameObject hologramTurret;

    private void Awake()
    {
        // Reading Renderer.material gives this plot its own material copy, so recolouring doesn't
        // change other plots.
        GetComponent<Renderer>().material.color = Color.white;
    }

    private void OnMouseEnter()
    {
        if(GameManager.instance.selectedWeapon == 3)
        {
            GetComponent<Renderer>().material.color = Color.yellow;
            hologramTurret = Instantiate(GameManager.instance.turretHologramPrefab, transform.position, Quaternion.identity);
        }
    }

    private void OnMouseExit()
    {
        GetComponent<Renderer>().material.color = Color.white;
        if(hologramTurret != null)
            Destroy(hologramTurret);
    }

    /// <summary>
    /// BuildTool destroys plots when placing a turret, so the hologram has to be removed here too.
    /// </summary>
    private void OnDestroy()
    {
        if (hologramTurret != null)
            Destroy(hologramTurret);
    }
}
