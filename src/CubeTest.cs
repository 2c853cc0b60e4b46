/*
 * Swaps this object's material between borderMat and noBorderMat when Y or U is pressed.
 */
using UnityEngine;

public class CubeTest : MonoBehaviour
{
    public Material borderMat;
    public Material noBorderMat;

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Y))
        {
            GetComponent<Renderer>().material = borderMat;
        }

        if (Input.GetKeyDown(KeyCode.U))
        {
            GetComponent<Renderer>().material = noBorderMat;
        }
    }
}
