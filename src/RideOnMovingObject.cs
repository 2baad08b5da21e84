using UnityEngine;

/// <summary>
/// This script ensures that the specified object will properly
/// move with a moving floor.
/// </summary>
public class RideOnMovingObject : MonoBehaviour
{
    // ride info
    private MovingObject currentMovingPlatform;
    /// <summary>
    /// Keeps the platform just left, so that its motion can be faded out while the new platform's
    /// motion fades in.
    /// </summary>
    private MovingObject previousMovingPlatform;
    private float movingPlatformPercentage;
    private Collider previousFloorCollider;

    // if we're moving the scenecam
    public bool isSceneCamera;

    // When the object is created, add a listener, then if we switch our platform, immediately switch over
    private void Start()
    {
        // Requires SceneCamera.instance to exist before this Start runs.
        SceneCamera.instance.RespawnPlayerEvent.AddListener(RespawnCallback);
    }

    // every frame, check if we are on the same platform as last frame,
    // then carry on to calculate our position
    void Update()
    {
        // Platforms are switched only when the floor collider changes, not on every frame.
        if(SceneCamera.instance.floorCollider != previousFloorCollider)
        {
            previousFloorCollider = SceneCamera.instance.floorCollider;
            SwitchMovingPlatform(SceneCamera.instance.floorCollider);
        }

        CalculateMovingPlatforms();
    }

    // Reset when we respawn
    private void RespawnCallback()
    {
        // After a respawn, neither platform keeps carrying the object.
        currentMovingPlatform = null;
        previousMovingPlatform = null;
    }

    // Function to switch our moving platform to be on a new collider,
    // as well as storing the previous moving platform
    private void SwitchMovingPlatform(Collider newCollider)
    {
        previousMovingPlatform = currentMovingPlatform;
        if(newCollider == null)
        {
            currentMovingPlatform = null;
        }
        else
        {
            // Is null when the floor has no MovingObject, which behaves the same as standing on a
            // static floor.
            currentMovingPlatform = newCollider.gameObject.GetComponent<MovingObject>();
        }
        movingPlatformPercentage = 0;
    }

    // Calculate our positon between multiple platforms if need be,
    // as well as extra rotation information
    void CalculateMovingPlatforms()
    {
        // The blend from the old platform to the new one takes 0.25 s, for example 0.0625 per
        // frame at 60 fps.
        movingPlatformPercentage += Time.deltaTime * 4;
        movingPlatformPercentage = Mathf.Clamp01(movingPlatformPercentage);

        float yRot = transform.localEulerAngles.y;

        // if we're between two platforms, calculate based on the percentage between both
        if (movingPlatformPercentage < 1 && previousMovingPlatform != null)
        {
            // During the blend both platforms move the object, weighted by 1-p and p. At p = 0.5
            // each applies half of its own motion.
            previousMovingPlatform.MoveWithObject(gameObject, 1 - movingPlatformPercentage);
        }
        // and based on the current platform if it is not null
        if(currentMovingPlatform != null)
        {
            currentMovingPlatform.MoveWithObject(gameObject, movingPlatformPercentage);
        }

        if (isSceneCamera)
        {
            // Yaw added by the platforms this frame is accumulated into the scene camera's offset.
            // Yaw wrapping at 0/360 can make this delta jump.
            SceneCamera.instance.yRotationOffset += transform.localEulerAngles.y - yRot;
        }
    }

    private void OnDestroy()
    {
        SceneCamera.instance.RespawnPlayerEvent.RemoveListener(RespawnCallback);
    }
}
