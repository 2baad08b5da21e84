/*
 * Drives a first-person camera through a virtual scene from a tracked driver object. Each Update
 * takes the driver's horizontal movement and heading, filters out glitches, fast running and
 * locks, then turns that motion by a yaw offset and the gravity direction before applying it.
 * Height is the driver's height above a ground origin, laid over a floor found by a downward
 * sphere cast. FixedUpdate adds falling, and both loops call ResolveCollisions, which rebuilds a
 * head-to-feet column of colliders through UpdateColliders and pushes the camera out of overlaps.
 * KillPlayer and RespawnPlayer handle death, fades and reset.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SpatialTracking;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class SceneCamera : MonoBehaviour
{
    [HideInInspector]
    public GameObject driver = null;
    /// <summary>
    /// Driver pose from the previous Update; motion and yaw deltas are measured against it, and it
    /// is refreshed only at the end of a fully run Update.
    /// </summary>
    Vector3 driverPreviousPosition;
    Quaternion driverPreviousRotation;
    /// <summary>
    /// Yaw added to the driver's heading to get this camera's heading; subtracting a driver yaw
    /// change from it keeps the camera's heading fixed while the driver turns.
    /// </summary>
    [HideInInspector]
    public float yRotationOffset;
    /// <summary>
    /// Order matters: index 0 sits at the head, the last element at the camera position, the
    /// second-to-last is the feet, and any in between are spread along the column; at least two are
    /// needed.
    /// </summary>
    public Collider[] colliders;
    [HideInInspector]
    public Vector3 respawnPoint;
    [HideInInspector]
    public Quaternion respawnRotation;
    public GameObject FPSControls;
    public GameObject gameManager = null;

    [HideInInspector]
    public float sceneTime = 0.0f;
    [HideInInspector]
    public float virtualDistanceTraveled = 0.0f;
    [HideInInspector]
    public float realDistanceTraveled = 0.0f;
    /// <summary>
    /// Persisted every Update in which movement is counted, so the real distance survives between
    /// sessions.
    /// </summary>
    Savable realDistanceTraveledSavable;
    [HideInInspector]
    public Transform groundOrigin = null;
    /// <summary>
    /// Static counters of frames whose vertical or rotational jump was filtered; they are only
    /// shown in debugText.
    /// </summary>
    static int heightFramesFiltered = 0;
    static int rotationFramesFiltered = 0;
    /// <summary>
    /// Stays false until UpdateColliders accepts a floor hit; while false, tracked horizontal
    /// movement is discarded.
    /// </summary>
    bool firstContact = false;
    /// <summary>
    /// Kept in 0..6; rises four times faster than it falls while moving too fast, and dontRun's
    /// alpha follows it minus 2.
    /// </summary>
    float speedLimitTimer = 0.0f;
    /// <summary>
    /// Held at 1.5 while the driver is within 0.2 of the ground origin; vertical-jump filtering
    /// waits until it has counted down to zero.
    /// </summary>
    float heightRecalibrationTimer = 0.0f;
    public CanvasGroup masterCanvas;
    public CanvasGroup dontRun;
    [HideInInspector]
    public Collider floorCollider;
    [HideInInspector]
    public Collider feetCollider;
    [HideInInspector]
    public Vector3 velocity;
    [HideInInspector]
    public Vector3 fallingVelocity = Vector3.zero;
    public Vector3 gravity = Vector3.down * 9.8f;
    /// <summary>
    /// Speeds are per second of unscaled time; rotation speed is in degrees.
    /// </summary>
    float colliderRadius = 0.15f;
    float maxHorizontalSpeed = 2.0f;
    float maxVerticalSpeed = 4.0f;
    float maxRotationSpeed = 720.0f;
    public float horizontalSpeedMultiplier = 1.0f;


    public GameObject feetOrientation;

    public AudioClip landingAudio;
    AudioSource landingAudioSource;

    public UnityEvent RespawnPlayerEvent = new UnityEvent();
    public UnityEvent PlayerDeathEvent = new UnityEvent();
    /// <summary>
    /// The driver's height above ground origin is held at or below maxHeight by moving the origin;
    /// the collider column is never shorter than minHeight.
    /// </summary>
    float maxHeight = 2.0f;
    float minHeight = 0.3f;
    /// <summary>
    /// The head collider sits this far behind the camera, and the start position is moved this far
    /// forward.
    /// </summary>
    public float headDistance = 0.25f;
    /// <summary>
    /// Grows when a collision pushes along gravity, shortening the column; it decays by 2% per
    /// FixedUpdate.
    /// </summary>
    float headStuckOffset;
    bool isPaused = false;
    float fallingVelocityDeath = 20.0f;
    [HideInInspector]
    public Color fadeColor = Color.white;
    [HideInInspector]
    public bool trackingLock = false;
    public LayerMask collisionLayers;
    string tagToIgnoreCollisions = "IgnorePlayerCollisions";
    /// <summary>
    /// A floor hit is only accepted if at most 0.15 above the current floor height and flatter than
    /// 45 degrees.
    /// </summary>
    float stepThreshold = 0.15f;
    float maxFloorIncline = 45.0f;

    public static bool locked = false;

    public bool dead = false;

    [HideInInspector]
    public bool autoRespawn = true;

    [HideInInspector]
    public bool lockRotationWhenLookingDown;

    [HideInInspector]
    public static SceneCamera instance { get; private set; }





    public Text debugText;
    public bool debug;
    /// <summary>
    /// World height of the accepted floor; UpdateColliders sets the camera's y to this plus the
    /// column height.
    /// </summary>
    float floorHeight;

    void Awake()
    {
        if(instance)
        {
            instance.gameObject.SetActive(false);
        }

        instance = this;

        // Second-to-last entry, matching the layout described on colliders.
        feetCollider = colliders[colliders.Length - 2];

        landingAudioSource = feetCollider.gameObject.AddComponent<AudioSource>();
        // A spatialBlend of 1 makes the landing sound fully 3D, placed at the feet.
        landingAudioSource.spatialBlend = 1.0f;
        landingAudioSource.loop = false;


        // Wider screens get a wider view: a 1080-pixel screen at 400 dpi is 2.7 inches, giving 40
        // + 8.1 = 48.1 degrees.
        float deviceWidth = Screen.width / Screen.dpi;
        Camera cam = gameObject.GetComponent<Camera>();
        cam.fieldOfView = 40.0f + deviceWidth * 3.0f;

        debugText.gameObject.SetActive(debug);
    }

    [HideInInspector]
    public bool invincible;
    float deadTimer;
    void Start()
    {
        if(GameManager.instance == null)
        {
            Instantiate(gameManager);
        }

        realDistanceTraveledSavable = new Savable("realDistanceTraveled", 0.0f);
        realDistanceTraveled = realDistanceTraveledSavable.GetFloat();

        SceneManager.SetActiveScene(gameObject.scene);


        // Moving the colliders under a separate root lets UpdateColliders place them in world
        // space without this transform carrying them.
        GameObject colliderParent = new GameObject("SceneCameraColliders");

        foreach (Collider collider in colliders)
        {
            collider.transform.parent = colliderParent.transform;
        }

        // Both objects are looked up by name and must exist, or the .transform accesses here and
        // below throw.
        driver = GameObject.Find("ARCamera");

        groundOrigin = GameObject.Find("GroundOrigin").transform;

        // Stepping forward by headDistance puts the head collider, which sits headDistance behind,
        // near the original spot when looking level.
        respawnPoint = transform.position + transform.forward * headDistance;
        respawnRotation = transform.rotation;

        transform.position = respawnPoint;

        driverPreviousPosition = driver.transform.position;
        driverPreviousRotation = driver.transform.rotation;

        // The offset keeps the scene's starting heading regardless of which way the driver faces.
        yRotationOffset = transform.eulerAngles.y - driver.transform.eulerAngles.y;

        fallingVelocity = Vector3.zero;
    }

    /// <summary>
    /// Runs 0..1 and scales the column height through SmoothStep; respawn zeroes it, Update regrows
    /// it over one second, and fast falling lowers it in FixedUpdate.
    /// </summary>
    float respawnHeightMultiplier;
    void Update()
    {
        sceneTime += Time.unscaledDeltaTime;

        // The first 0.3 seconds are ignored here and in FixedUpdate.
        if (sceneTime < 0.3f)
            return;

        respawnHeightMultiplier = Mathf.Min(1.0f, respawnHeightMultiplier + Time.unscaledDeltaTime);

        if (Input.GetKey(KeyCode.K) && !dead)
        {
            KillPlayer();
        }

        if (isPaused)
            return;

        // The previous pose is not refreshed on a skipped frame, so the next frame's delta also
        // covers the skipped span.
        if (Time.unscaledDeltaTime > 0.5f)
            return;


        if (fallingVelocity.magnitude > fallingVelocityDeath)
        {
            KillPlayer();
        }

        Vector3 driverDeltaPosition = driver.transform.position - driverPreviousPosition;
        driverDeltaPosition = new Vector3(driverDeltaPosition.x, 0, driverDeltaPosition.z);

        // Horizontal jumps faster than 3.5 m/s after the first second are discarded and not
        // counted; 0.1 m in 1/60 s is 6 m/s.
        if ((driverDeltaPosition / Time.unscaledDeltaTime).magnitude > 3.5f && sceneTime > 1.0f)
        {
            driverDeltaPosition = Vector3.zero;
        }
        else
        {
            realDistanceTraveled += driverDeltaPosition.magnitude;
            realDistanceTraveledSavable.SetFloat(realDistanceTraveled);
        }


        float heightDifference = driver.transform.position.y - driverPreviousPosition.y;
        float yVelocity = Mathf.Abs(heightDifference) / Time.unscaledDeltaTime;

        // A vertical jump faster than 4 m/s moves the ground origin by the same amount, so the
        // driver's height above it is unchanged.
        if (yVelocity > maxVerticalSpeed && heightRecalibrationTimer < 0.0001f && sceneTime > 1.0f)
        {
            heightFramesFiltered++;
            groundOrigin.position = new Vector3(groundOrigin.position.x, groundOrigin.position.y + heightDifference, groundOrigin.position.z);
        }

        if (driver.transform.position.y - groundOrigin.position.y < 0.2f)
        {
            heightRecalibrationTimer = 1.5f;
        }
        else
        {
            heightRecalibrationTimer = Mathf.Clamp(heightRecalibrationTimer - Time.unscaledDeltaTime, 0.0f, 1.5f);
        }

        // These two clamps keep the driver's height above the origin between colliderRadius and
        // maxHeight by moving the origin.
        if (driver.transform.position.y > groundOrigin.position.y + maxHeight)
        {
            groundOrigin.position = new Vector3(groundOrigin.position.x, driver.transform.position.y - maxHeight, groundOrigin.position.z);
        }

        if(driver.transform.position.y < groundOrigin.position.y + colliderRadius)
        {
            groundOrigin.position = new Vector3(groundOrigin.position.x, driver.transform.position.y - colliderRadius, groundOrigin.position.z);
        }

        // Moving at 2.5 m/s for 0.5 s raises the timer by 2, so the warning appears; once stopped,
        // the timer must fall below 2.1, which takes 3.9 s from the cap of 6.
        if (driverDeltaPosition.magnitude > Time.unscaledDeltaTime * maxHorizontalSpeed)
        {
            speedLimitTimer += Time.unscaledDeltaTime * 4.0f;
        }
        else
        {
            speedLimitTimer -= Time.unscaledDeltaTime;
        }

        speedLimitTimer = Mathf.Clamp(speedLimitTimer, 0.0f, 6.0f);

        dontRun.alpha = speedLimitTimer - 2.0f;

        // Applied after the speed check, so the limit judges real movement.
        driverDeltaPosition *= horizontalSpeedMultiplier;
        
        // Reset every frame; a lock below can lower it, and an active fade sets it back at the
        // end.
        Time.timeScale = 1.0f;
        // Any lock drops the movement and folds the driver's yaw change into the offset, so the
        // camera's heading stays put.
        if (locked || Input.GetKey(KeyCode.R) || !firstContact || dontRun.alpha > 0.1f || trackingLock)
        {
            driverDeltaPosition = Vector3.zero;

            float yRotationDelta = driver.transform.eulerAngles.y - driverPreviousRotation.eulerAngles.y;
            
            // 0.85 is about 32 degrees from straight down. Within that, yaw is only absorbed if
            // lockRotationWhenLookingDown is set.
            float cosineToStraightDown = Vector3.Dot(transform.forward, gravity.normalized);

            if (cosineToStraightDown < 0.85f || lockRotationWhenLookingDown)
            {
                yRotationOffset -= yRotationDelta;
            }

            // Once a floor has been found, a lock nearly freezes scaled time at lockedTimeScale.
            if (firstContact)
                Time.timeScale = lockedTimeScale;
        }

        if(dead)
        {
            deadTimer += Time.unscaledDeltaTime;
            // After a second dead, movement shrinks with the square of the time, e.g. to a quarter
            // at 2 seconds.
            if(deadTimer > 1.0f)
                driverDeltaPosition = driverDeltaPosition / (deadTimer * deadTimer);
        }

        virtualDistanceTraveled += driverDeltaPosition.magnitude;

        // The movement is turned by the yaw offset around the up axis, then tilted from the
        // default downward gravity to the current one.
        driverDeltaPosition = Quaternion.AngleAxis(yRotationOffset, -gravity.normalized) * driverDeltaPosition;

        Quaternion worldGravityRotation = Quaternion.FromToRotation(Vector3.down, gravity.normalized);
        driverDeltaPosition = worldGravityRotation * driverDeltaPosition;

        transform.position += driverDeltaPosition;

        float rotationalSpeed = Quaternion.Angle(driver.transform.rotation, driverPreviousRotation);

        // Rotating faster than 720 degrees per second counts as a glitch and its yaw change is
        // absorbed; 20 degrees in 1/60 s is 1200.
        if (rotationalSpeed / Time.unscaledDeltaTime > maxRotationSpeed)
        {
            rotationFramesFiltered++;
            yRotationOffset -= driver.transform.eulerAngles.y - driverPreviousRotation.eulerAngles.y;
        }

        debugText.text = "heightFramesFiltered = " + heightFramesFiltered + "     " +
            "rotationFramesFiltered = " + rotationFramesFiltered
            + "    heightRecalibrationTimer = " + heightRecalibrationTimer;

        // The camera keeps the driver's pitch and roll with the offset yaw, then is tilted into
        // the gravity frame.
        transform.rotation = Quaternion.Euler(driver.transform.eulerAngles.x, driver.transform.eulerAngles.y + yRotationOffset, driver.transform.eulerAngles.z);
        transform.rotation = worldGravityRotation * transform.rotation;

        transform.localScale = new Vector3(1,1,1);

        velocity = driverDeltaPosition / Time.unscaledDeltaTime;


        // Collisions are resolved before the floor probe, and both run before the previous pose is
        // stored.
        ResolveCollisions();

        UpdateFloorCollider();

        driverPreviousPosition = driver.transform.position;
        driverPreviousRotation = driver.transform.rotation;

        // The feet indicator faces against gravity.
        feetOrientation.transform.rotation = Quaternion.LookRotation(-gravity.normalized, transform.up);

        if(Input.GetKeyDown("q"))
        {
            PlayerPrefs.DeleteAll();
        }
        

        // A running fade overrides the locked time scale.
        if (GameManager.instance.fadeCounter > 0.0f)
            Time.timeScale = 1.0f;
    }

    public void KillPlayer()
    {
        // The invincible window during respawn blocks a second death while the fade-in runs.
        if (invincible || dead)
            return;

        dead = true;
        deadTimer = 0.0f;
        feetOrientation.SetActive(false);
        masterCanvas.interactable = false;

        PlayerDeathEvent.Invoke();

        if(autoRespawn)
        {
            RespawnPlayer();
        }
    }


    public void RespawnPlayer()
    {
        // While GameManager is loading, nothing is started or queued.
        if(!GameManager.instance.loading)
            StartCoroutine(RespawnPlayerCoro());
    }

    IEnumerator RespawnPlayerCoro()
    {
        // The reset happens behind a white fade; zeroing the height multiplier and firstContact
        // makes the column grow back and keeps movement locked until a floor is found.
        yield return GameManager.instance.DoFadeCoro(GameManager.FadeDirection.Up, Color.white);

        transform.position = respawnPoint;
        transform.rotation = respawnRotation;
        respawnHeightMultiplier = 0.0f;

        yRotationOffset = transform.eulerAngles.y - driver.transform.eulerAngles.y;
        fallingVelocity = Vector3.zero;
        firstContact = false;

        RespawnPlayerEvent.Invoke();


        dead = false;
        invincible = true;

        yield return GameManager.instance.DoFadeCoro(GameManager.FadeDirection.Down, Color.white);

        masterCanvas.interactable = true;
        invincible = false;
    }

    void ResolveCollisions()
    {
        UpdateColliders();
        // Runs from the last collider to index 0, and repositions the column after every push so
        // later tests use the moved position.
        for (int i = colliders.Length - 1; i >= 0; i--)
        {
            Collider intersectionCollider = colliders[i];

            // Overlaps are found without collisionLayers; tags and triggers are filtered below.
            Collider[] overlappingColliders = Physics.OverlapSphere(intersectionCollider.transform.position, colliderRadius);

            foreach(Collider collider in overlappingColliders)
            {
                if (collider.CompareTag("Player") || collider.CompareTag(tagToIgnoreCollisions) || collider.isTrigger)
                    continue;

                float distance = 0.0f;
                Vector3 push = Vector3.zero;

                Physics.ComputePenetration(intersectionCollider, intersectionCollider.transform.position, intersectionCollider.transform.rotation, collider, collider.transform.position, collider.transform.rotation, out push, out distance);

                // Direction times depth gives the full separation; any NaN component is zeroed.
                Vector3 fullPush = push * distance;

                if (float.IsNaN(fullPush.x))
                {
                    fullPush.x = 0.0f;
                    Debug.Log("Sanitizing push.x");
                }
                if (float.IsNaN(fullPush.y))
                {
                    fullPush.y = 0.0f;
                    Debug.Log("Sanitizing push.y");
                }
                if (float.IsNaN(fullPush.z))
                {
                    fullPush.z = 0.0f;
                    Debug.Log("Sanitizing push.z");
                }


                // A push along gravity, such as a ceiling pressing the head down, shortens the
                // column through headStuckOffset.
                if(Vector3.Dot(fullPush, gravity.normalized) > 0.0f)
                {
                    headStuckOffset += Vector3.Project(fullPush, gravity.normalized).magnitude;
                }

                // While airborne, an upward push on any part but the feet becomes a horizontal
                // push with a 0.05 nudge backwards, so the upper body cannot lift the camera.
                if (intersectionCollider != feetCollider && floorCollider == null && fullPush.y > 0.0f)
                {
                    fullPush += -transform.forward * 0.05f;
                    fullPush = new Vector3(fullPush.x, 0, fullPush.z);
                }

                transform.position += fullPush;


                UpdateColliders();
            }
        }
    }

    /// <summary>
    /// Places the collider column and sets the camera's height from the floor; a dead player's
    /// colliders all collapse onto the camera position.
    /// </summary>
    void UpdateColliders()
    {
        foreach (Collider collider in colliders)
        {
            collider.transform.rotation = Quaternion.identity;
        }

        if(dead)
        {
            foreach (Collider collider in colliders)
            {
                collider.transform.position = transform.position;
            }
            return;
        }

        // A driver 1.6 above ground with no head offset and a multiplier of 0.5 (SmoothStep 0.5)
        // gives 0.8.
        float heightMultiplier = Mathf.SmoothStep(0.0f, 1.0f, respawnHeightMultiplier);

        float height = (driver.transform.position.y - groundOrigin.position.y - headStuckOffset) * heightMultiplier;
        height = Mathf.Max(height, minHeight);

        Vector3 headOffset = Vector3.ProjectOnPlane(transform.forward * -headDistance, gravity.normalized);
        headOffset += Vector3.ProjectOnPlane(-transform.up, gravity.normalized) * 0.25f;//Reduce movement by looking down as walking!=looking down

        RaycastHit hit;

        // A rejected hit, such as a wall or a step higher than stepThreshold, leaves floorHeight
        // unchanged.
        if(Physics.SphereCast(transform.position + headOffset, colliderRadius, gravity.normalized, out hit, height - colliderRadius, collisionLayers))
        {
            float floorIncline = Vector3.Angle(gravity.normalized, -hit.normal);

            if (hit.point.y < floorHeight + stepThreshold && floorIncline < maxFloorIncline)
            {

                Vector3 point = transform.position + headOffset + gravity.normalized * hit.distance;
                floorHeight = point.y - colliderRadius;
                firstContact = true;
            }
        }
        else //Fall with an assumed height
        {
            // This keeps the current height, leaving FixedUpdate's gravity to move the camera
            // down.
            floorHeight = transform.position.y - height;
        }

        transform.position = new Vector3(transform.position.x ,floorHeight + height,transform.position.z);

        feetCollider.transform.position = transform.position + headOffset + gravity.normalized * (height - colliderRadius);
        colliders[colliders.Length - 1].transform.position = transform.position;
        colliders[0].transform.position = transform.position + headOffset;

        // With five colliders, indices 1 and 2 sit at 1/3 and 2/3 of the way from head to feet.
        for(int i = 1; i < colliders.Length - 2; i++)
        {
            colliders[i].transform.position = Vector3.Lerp(colliders[0].transform.position, feetCollider.transform.position, (float)i/(colliders.Length-2));
        }
    }

    void UpdateFloorCollider()
    {
        RaycastHit hit;

        // Probes up to one unit below the feet with a slightly smaller sphere; no hit leaves the
        // collider null.
        Physics.SphereCast(feetCollider.transform.position, colliderRadius * 0.9f, gravity, out hit, 1.0f);

        floorCollider = hit.collider;

        if (floorCollider != null && !dead)
        {
            feetOrientation.gameObject.SetActive(true);
        }
        else
        {
            feetOrientation.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Applies gravity, resolves collisions, and keeps the movement that survived as the new
    /// falling velocity; UpdateColliders snapping to the floor is what stops a fall.
    /// </summary>
    void FixedUpdate()
    {
        if (sceneTime < 0.3f)
            return;

        fallingVelocity += gravity * Time.fixedDeltaTime;

        if(fallingVelocity.y < -1.0f)
        {
            // Falling at 10 m/s gives 0.5, and 20 m/s or faster gives 0, shortening the column.
            respawnHeightMultiplier = Mathf.Clamp01((fallingVelocity.y * 0.05f) + 1.0f);
        }

        // The speed is capped at twice the lethal speed, 40.
        if(fallingVelocity.magnitude > fallingVelocityDeath * 2.0f)
        {
            fallingVelocity = gravity.normalized * (fallingVelocityDeath * 2.0f);
        }


        Vector3 preMovePos = transform.position;
        transform.position += fallingVelocity * Time.fixedDeltaTime;
        headStuckOffset *= 0.98f;

        ResolveCollisions();

        Vector3 resolvedMovement = (transform.position - preMovePos);
        Vector3 newFallingVelocity = resolvedMovement / Time.fixedDeltaTime;

        float oldFallingVelocityMagnitude = fallingVelocity.magnitude;

        fallingVelocity = Vector3.Project(newFallingVelocity, gravity.normalized);

        // Movement against gravity yields no falling speed, so it is zeroed.
        if(Vector3.Dot(fallingVelocity, gravity) < 0.0f)
        {
            fallingVelocity = Vector3.zero;
        }
        
        // A loss of more than 2 m/s in one step counts as a landing; volume is 0.2 times the old
        // speed, so 5 m/s gives 1.
        if (fallingVelocity.magnitude - oldFallingVelocityMagnitude < -2.0f)
        {
            landingAudioSource.volume = oldFallingVelocityMagnitude * 0.2f;

            landingAudioSource.clip = landingAudio;

            landingAudioSource.Play();
        }

    }

    public void Warp(Vector3 startPos, Vector3 endPos, float duration)
        => StartCoroutine(DoWarp(startPos, endPos, duration));

    /// <summary>
    /// Moves from startPos to endPos over duration seconds of scaled time, adding the driver's
    /// current height above the ground origin to the end point.
    /// </summary>
    IEnumerator DoWarp(Vector3 startPos, Vector3 endPos, float duration)
    {
        float percentage = 0.0f;

        while (percentage < 1.0f)
        {
            percentage += Time.deltaTime / duration;

            float height = driver.transform.position.y - groundOrigin.position.y;

            Vector3 targetPos = new Vector3(endPos.x, endPos.y + height, endPos.z);

            transform.position = Vector3.Lerp(startPos, targetPos, Mathf.SmoothStep(0.0f, 1.0f, percentage));

            yield return null;
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        isPaused = pauseStatus;
    }

    /// <summary>
    /// Scaled time rate while movement is locked after first contact.
    /// </summary>
    float lockedTimeScale = 0.001f;

}
