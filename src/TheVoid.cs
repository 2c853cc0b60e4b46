/*
 * Destroys any object whose collider enters this trigger.
 */
using UnityEngine;

//this is mainly for optimization purposes
//delete items when they collide with it
public class TheVoid : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        Destroy(other.gameObject);
    }
}
