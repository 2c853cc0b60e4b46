/*
 * Hides each path waypoint's renderer when play starts, so the waypoints are visible only while
 * editing.
 */
using UnityEngine;

public class PathNode : MonoBehaviour
{
    private void Start()
    {
        GetComponent<Renderer>().enabled = false;
    }
}
