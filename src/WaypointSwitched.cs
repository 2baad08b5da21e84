/*
 * Moves the object toward the on or the off waypoint according to the base class's switchedOn
 * flag, starting a new eased transition from its current pose whenever the flag changes.
 */
using UnityEngine;

public class WaypointSwitched : MovingObject
{
    public Waypoint offWaypoint;
    public Waypoint onWaypoint;

    public bool easeInOut = true;

    bool previousSwitchedOn = false;
    /// <summary>
    /// A very large value pushes the percentage past 1, and Lerp clamps it, so the object sits
    /// exactly at the target.
    /// </summary>
    float timer = 10000.0f;
    Vector3 fromPosition;
    Quaternion fromRotation;
    Waypoint targetWaypoint;

    protected override void MoveObject()
    {
        if(previousSwitchedOn != switchedOn)
        {
            timer = 0.0f;
            previousSwitchedOn = switchedOn;

            // Starting from the current pose lets a switch reversed mid-transition carry on
            // smoothly.
            fromPosition = transform.position;
            fromRotation = transform.rotation;

            ChangeTarget();
        }

        timer += Time.deltaTime;

        float percentage = timer / targetWaypoint.transitionTime;

        if (easeInOut)
            percentage = Mathf.SmoothStep(0,1,percentage);

        transform.position = Vector3.Lerp(fromPosition, targetWaypoint.transform.position, percentage);
        transform.rotation = Quaternion.Lerp(fromRotation, targetWaypoint.transform.rotation, percentage);
    }

    /// <summary>
    /// Syncing the remembered flag avoids a transition, so after a reset the object snaps to the
    /// current target.
    /// </summary>
    protected override void OnReset()
    {
        timer = 10000.0f;
        previousSwitchedOn = switchedOn;
        ChangeTarget();
    }

    void ChangeTarget()
    {
        if(switchedOn)
        {
            targetWaypoint = onWaypoint;
        }
        else
        {                
            targetWaypoint = offWaypoint;      
        }
    }


}
