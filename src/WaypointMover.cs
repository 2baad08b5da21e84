/*
 * Moves and rotates this object around a looping list of waypoints, blending between the previous
 * and next point as a timer runs up to the next point's transition time. movingEase from the base
 * scales the timer, and OnReset restarts at the first segment, offset by startPercentage.
 */
using UnityEngine;

public class WaypointMover : MovingObject
{
    public Waypoint[] waypoints;

    /// <summary>
    /// Indices wrap around the array, so the last waypoint leads back to the first; at least two
    /// waypoints are needed.
    /// </summary>
    int nextWaypoint = 1;
    int previousWaypoint = 0;
    float timer = 0.0f;

    public bool easeInOut = true;

    public float startPercentage = 0.0f;

    protected override void MoveObject()
    {
        timer += Time.deltaTime * movingEase;

        // Only one waypoint is passed per frame, and any time beyond the limit is dropped because
        // the timer restarts at zero.
        if (timer > waypoints[nextWaypoint].transitionTime)
            AdvanceToNextCheckpoint();

        Waypoint oldWaypoint = waypoints[previousWaypoint];
        Waypoint newWaypoint = waypoints[nextWaypoint];

        float percentage = timer / newWaypoint.transitionTime;

        if (easeInOut)
            percentage = Mathf.SmoothStep(0.0f, 1.0f, percentage);

        transform.position = Vector3.Lerp(oldWaypoint.gameObject.transform.position, newWaypoint.gameObject.transform.position, percentage);
        transform.rotation = Quaternion.Lerp(oldWaypoint.gameObject.transform.rotation, newWaypoint.gameObject.transform.rotation, percentage);
    }

    void AdvanceToNextCheckpoint()
    {
        previousWaypoint = (previousWaypoint + 1) % waypoints.Length;
        nextWaypoint = (nextWaypoint + 1) % waypoints.Length;
        timer = 0.0f;
        if (waypoints[previousWaypoint].switchOffWhenReached)
        {
            SwitchOff();
            // Zeroing movingEase stops the timer, so the object stays at the reached waypoint.
            movingEase = 0.0f;
        }
    }

    protected override void OnReset()
    {
        previousWaypoint = 0;
        nextWaypoint = 1;

        // startPercentage 0.5 with a 2-second transition sets the timer to 1, halfway between
        // waypoints 0 and 1.
        timer = (startPercentage) * waypoints[nextWaypoint].transitionTime;
    }
}
