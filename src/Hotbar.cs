using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every 0.08 seconds, tints the hotbar slot matching GameManager.selectedWeapon and shows that
/// weapon's name.
/// </summary>
public class Hotbar : MonoBehaviour
{
    public Color selectedColour;

    public Text selectedObjectName;

    private void Start()
    {
        InvokeRepeating("updateSlotColours", 0f, 0.08f);
    }

    private void updateSlotColours()
    {
        // Expects at least five children with an Image component. A selectedWeapon that isn't a
        // valid child index makes GetChild throw before the label is set.
        for(int i = 0; i < 5; ++i)
        {
            // Comparing the two child transforms is the same as comparing selectedWeapon with i.
            if(this.transform.GetChild(GameManager.instance.selectedWeapon) == this.transform.GetChild(i))
            {
                this.transform.GetChild(i).GetComponent<Image>().color = selectedColour;
            } else
            {
                this.transform.GetChild(i).GetComponent<Image>().color = Color.white;
            }
        }

        if(GameManager.instance.selectedWeapon == 0)
        {
            selectedObjectName.text = "Turret Tool";
        } else if (GameManager.instance.selectedWeapon == 1)
        {
            selectedObjectName.text = "Boomerang";
        } else if(GameManager.instance.selectedWeapon == 2)
        {
            selectedObjectName.text = "Targeting Gun";
        } else if(GameManager.instance.selectedWeapon == 3)
        {
            selectedObjectName.text = "Build Tool";
        } else if(GameManager.instance.selectedWeapon == 4)
        {
            selectedObjectName.text = "Gun";
        } else
        {
            selectedObjectName.text = "Unknown";
        }
    }
}
