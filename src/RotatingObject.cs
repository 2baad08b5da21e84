using UnityEngine;

/// <summary>
/// This class both inherits MovingObject to
/// override the MoveObject(). Used when the
/// object must rotate at a certain speed,
/// with it changing that speed depending on
/// the time.
/// </summary>
public class RotatingObject : MovingObject
{
    public Vector3 rotationVelocity = Vector3.zero;
    public Vector3 speedChange = Vector3.zero;

    protected override void MoveObject()
    {
        // Angular speed changes linearly with the time spent moving. For example, a base of 10
        // plus a change of 2 per second gives 16 deg/s after 3 s.
        Vector3 velocity = rotationVelocity + (speedChange * timeMoving);

        // Move, taking into account distance to move as well as how much to ease
        transform.localEulerAngles += velocity * (Time.deltaTime * movingEase);
    }

    protected override void OnReset()
    {
        // On reset, easing restarts from zero, so the rotation ramps up again.
        movingEase = 0;
    }
}
