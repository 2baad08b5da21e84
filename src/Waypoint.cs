/*
 * Gives a point its inbound travel time and an arrival-stop flag.
 */
using UnityEngine;

public class Waypoint : MonoBehaviour
{
    public bool switchOffWhenReached = false;
    public float transitionTime = 2.0f;
}
