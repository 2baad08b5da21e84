using UnityEngine;

/// <summary>
/// Base for objects that move while switched on, easing in and out, and that riders can stand on.
/// Subclasses move the object in MoveObject and return to their start in OnReset.
/// </summary>
public abstract class MovingObject : Switchable
{
    public bool switchedOn = true;

    // 0..1, ramps toward 1 while switched on and toward 0 while off, in about a second.
    protected float movingEase;
    // Seconds moved since the last reset.
    protected float timeMoving;

    Vector3 previousPosition;
    Quaternion previousRotation = Quaternion.identity;

    protected abstract void MoveObject();

    protected abstract void OnReset();

    private void Start()
    {
        SceneCamera.instance.RespawnPlayerEvent.AddListener(ResetObject);
        ResetObject();
    }

    private void Update()
    {
        previousPosition = transform.position;
        previousRotation = transform.rotation;

        movingEase = Mathf.Clamp01(movingEase + (switchedOn ? Time.deltaTime : -Time.deltaTime));
        if (switchedOn)
            timeMoving += Time.deltaTime;

        MoveObject();
    }

    void ResetObject()
    {
        timeMoving = 0.0f;
        OnReset();
        previousPosition = transform.position;
        previousRotation = transform.rotation;
    }

    public override void SwitchOn()
    {
        switchedOn = true;
    }

    public override void SwitchOff()
    {
        switchedOn = false;
    }

    /// <summary>
    /// Carries the rider by weight times this frame's motion: its point moves as if fixed to the
    /// platform, and the platform's yaw change is added to its yaw.
    /// </summary>
    public void MoveWithObject(GameObject rider, float weight)
    {
        Quaternion deltaRotation = transform.rotation * Quaternion.Inverse(previousRotation);
        Vector3 riderPosition = rider.transform.position;
        Vector3 carried = transform.position + deltaRotation * (riderPosition - previousPosition);
        rider.transform.position = riderPosition + (carried - riderPosition) * weight;

        float yaw = Mathf.DeltaAngle(previousRotation.eulerAngles.y, transform.rotation.eulerAngles.y);
        rider.transform.rotation = Quaternion.AngleAxis(yaw * weight, Vector3.up) * rider.transform.rotation;
    }

    private void OnDestroy()
    {
        SceneCamera.instance.RespawnPlayerEvent.RemoveListener(ResetObject);
    }
}
