/*
 * Removes a stuck arrow after timeAlive seconds.
 */
using UnityEngine;

public class StaticArrow : MonoBehaviour
{
    public int timeAlive = 20;

    void Start()
    {
        Destroy(this.gameObject, timeAlive);
    }
}
