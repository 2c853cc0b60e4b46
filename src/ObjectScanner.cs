/*
 * Turret scanner tool. A left click raycasts from interactFrom; hitting a Turret selects it in
 * GameManager and shows its ammo and fire type. A right click toggles between read mode and change
 * mode and swaps the info panels. Keys 1 to 3 set the selected turret's ammo and keys 4 to 6 its
 * fire type. The keys work whenever turretScript is set, in either mode, because clicking a turret
 * in read mode sets it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectScanner : MonoBehaviour
{
    public float scanRange = 150f;
    public GameObject interactFrom;
    private GameManager gm;

    private bool readMode = true;

    [HideInInspector]
    public TurretScript turretScript;

    public Text scannerReadInfo;
    public GameObject scannerSetInfo;
    public Text headerText;

    void Start()
    {
        gm = FindObjectOfType<GameManager>();

        UpdateText();
    }

    void Update()
    {
        RaycastHit hit;
        if(Input.GetMouseButtonDown(0))
        {
            if(Physics.Raycast(interactFrom.transform.position, interactFrom.transform.forward, out hit, scanRange))
            {
                // A raycast that misses changes nothing. Hitting any non-turret shows Unknown but
                // keeps the previously cached turret, so the number keys still change that turret.
                if(hit.collider.tag == "Turret")
                {
                    gm.selectedTurret = hit.collider.gameObject;
                    turretScript = gm.selectedTurret.GetComponentInChildren<TurretScript>();
                    UpdateText();

                } else
                {
                    SetTextUnknown();
                }
            }
        }

        if(Input.GetMouseButtonDown(1))
        {
            readMode = !readMode;
            if(readMode)
            {
                scannerReadInfo.gameObject.SetActive(true);
                scannerSetInfo.SetActive(false);
                // Leaving change mode drops the cached turret, so keys 1 to 6 do nothing until
                // another turret is clicked.
                turretScript = null;
            } else
            {
                scannerReadInfo.gameObject.SetActive(false);
                scannerSetInfo.SetActive(true);
            }
            // The text shows Unknown after every mode switch, even if a turret is still cached in
            // change mode.
            SetTextUnknown();
        }

        if(turretScript != null)
        {
            if(Input.GetKeyDown(KeyCode.Alpha1))
            {
                // Ammo goes through ChangeAmmoType, while the fire type below is assigned to the
                // field directly.
                turretScript.ChangeAmmoType(ProjectileType.BULLET);
                UpdateText();
            }

            if (Input.GetKeyDown(KeyCode.Alpha2))
            {
                turretScript.ChangeAmmoType(ProjectileType.ARROW);
                UpdateText();
            }

            if (Input.GetKeyDown(KeyCode.Alpha3))
            {
                turretScript.ChangeAmmoType(ProjectileType.ROCKET);
                UpdateText();
            }

            if (Input.GetKeyDown(KeyCode.Alpha4))
            {
                turretScript.turretType = TurretType.SINGLE_SHOT;
                UpdateText();
            }

            if (Input.GetKeyDown(KeyCode.Alpha5))
            {
                turretScript.turretType = TurretType.SHOT_AND_BURST;
                UpdateText();
            }

            if (Input.GetKeyDown(KeyCode.Alpha6))
            {
                turretScript.turretType = TurretType.BURST;
                UpdateText();
            }
        }
         
    }

    private void UpdateText()
    {
        if (turretScript != null)
        {
            // The enum values are printed by name. Health is always shown as Unknown.
            scannerReadInfo.text = "Ammo Type: " + turretScript.projectileType +
                "\nFire Type: " + turretScript.turretType +
                "\nHealth: Unknown";
        } else
        {
            scannerReadInfo.text = "Ammo Type: Unknown" +
                "\nFire Type: Unknown" +
                "\nHealth: Unknown";
        }

        if (readMode)
        {
            headerText.text = "Read Stats";
        } else
        {
            headerText.text = "Change Stats";
        }
    }

    /// <summary>
    /// Same as UpdateText with no turret cached, but it ignores turretScript.
    /// </summary>
    private void SetTextUnknown()
    {
        scannerReadInfo.text = "Ammo Type: Unknown" +
                "\nFire Type: Unknown" +
                "\nHealth: Unknown";

        if (readMode)
        {
            headerText.text = "Read Stats";
        } else
        {
            headerText.text = "Change Stats";
        }
    }
}
