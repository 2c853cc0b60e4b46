/*
 * Each frame, copies the raw y component of the barrel's rotation into this object's rotation and
 * keeps its own x, z and w.
 */
using UnityEngine;

//this controls the little nub under each turret so there isn't a gap
public class TurretBaseScript : MonoBehaviour
{
    public Transform turretBarrel;

    // Update is called once per frame
    void Update()
    {
        transform.rotation = new Quaternion(transform.rotation.x, turretBarrel.rotation.y, transform.rotation.z, transform.rotation.w);
    }
}
