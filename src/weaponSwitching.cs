/*
 * Switches the held weapon with the scroll wheel, treating each child of this object as one weapon
 * and keeping the chosen index in gm.selectedWeapon. Scrolling down moves to the next child and
 * scrolling up to the previous one, wrapping at both ends. gm.canSwitch blocks further switches
 * for 0.1 s, and every switch clears gm.boomerangThrown. selectWeapon then activates only the
 * child at that index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class weaponSwitching : MonoBehaviour
{
    private GameManager gm;
    // Start is called before the first frame update
    void Start()
    {
        gm = FindObjectOfType<GameManager>();
        selectWeapon();
    }

    // Update is called once per frame
    void Update()
    {
        // Compared after the input checks so that selectWeapon runs only when the index actually
        // changed.
        int prevWeapon = gm.selectedWeapon;

        if (Input.GetAxis("Mouse ScrollWheel") < 0f)
        {
            if (gm.canSwitch)
            {
                // StartCoroutine runs waitForSwitch up to its first wait at once, so canSwitch is
                // already false when this frame ends.
                StartCoroutine(waitForSwitch());
                // Wraps past the last child; with three children, index 2 goes to 0.
                if (gm.selectedWeapon >= transform.childCount - 1)
                {
                    gm.selectedWeapon = 0;
                }
                else
                {
                    gm.selectedWeapon++;
                }
                gm.boomerangThrown = false;
            }
        }
        if (Input.GetAxis("Mouse ScrollWheel") > 0f)
        {
            if (gm.canSwitch)
            {
                StartCoroutine(waitForSwitch());
                // Wraps below the first child; with three children, index 0 goes to 2.
                if (gm.selectedWeapon <= 0)
                {
                    gm.selectedWeapon = transform.childCount - 1;
                }
                else
                {
                    gm.selectedWeapon--;
                }
                gm.boomerangThrown = false;
            }
        }
        if(prevWeapon != gm.selectedWeapon)
        {
            selectWeapon();
        }
    }

    void selectWeapon()
    {
        int i = 0;
        // Children are counted in hierarchy order, and an index beyond the last child leaves every
        // weapon inactive.
        foreach(Transform weapon in transform)
        {
            if(i == gm.selectedWeapon)
            {
                weapon.gameObject.SetActive(true);
            }
            else
            {
                weapon.gameObject.SetActive(false);
            }
            i++;
        }
    }

    IEnumerator waitForSwitch()
    {
        gm.canSwitch = false;
        yield return new WaitForSeconds(0.1f);
        gm.canSwitch = true;
    }
}
