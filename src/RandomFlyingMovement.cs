/*
 * Moves an object in a random flight around its spawn point. Random targets are picked within
 * maxDistance. A target is rejected when it is too close or when a sphere cast shows the path is
 * blocked. When an obstacle is just ahead, the object steers away from it. Each frame, the
 * velocity is blended toward the target and the object is turned to face its motion. A looping
 * sound follows the speed.
 */
using UnityEngine;

public class RandomFlyingMovement : MonoBehaviour
{
	public float speed = 2f;
	public float maxDistance = 1f;
	public float turnRate = 0.5f;
	float variableTurnRate;
	Vector3 target = Vector3.zero;
	Vector3 velocity = Vector3.zero;
	Vector3 startingPos;
	public AudioClip movingAudio;
	AudioSource movingSource;
	int recursionCounter;
	float collisionAvoidTimer;
	int failCounter;
	public float volumeMultiplier = 1f;
	public float pitchMultiplier = 1f;
	public float colliderRadius = 0.15f;

	// Use this for initialization
	void Start()
	{
		variableTurnRate = turnRate;
		startingPos = transform.position;
		ChangeDirection();
		velocity = (target - startingPos).normalized * speed;

		InitializeAudio();
	}

	void ChangeDirection()
	{
		// Update resets recursionCounter each frame, so ChangeDirection picks at most 15 tested
		// targets per frame; the 15th pick is kept without testing.
		recursionCounter++;
		target = Random.insideUnitSphere * maxDistance + startingPos;
		if (recursionCounter < 15)
		{
			TestDirectionChange();
		}
	}

	void OffsetDirection()
	{

	}

	void TestDirectionChange()
	{
		Vector3 dir = target - transform.position;

		// A target closer than 30% of maxDistance is replaced; for maxDistance 1 that means closer
		// than 0.3.
		if (dir.magnitude < maxDistance * 0.3f)
		{
			failCounter = 0;
			ChangeDirection();
		}

		// After too many blocked picks, the target becomes the start position. For maxDistance 1
		// that takes more than 100 failures, and for maxDistance 4 more than 25.
		if (failCounter > (100f / maxDistance))
		{
			target = startingPos;
			return;
		}

		RaycastHit hit;
		if (Physics.SphereCast(transform.position, colliderRadius, dir.normalized, out hit, dir.magnitude + colliderRadius))
		{
			failCounter++;
			ChangeDirection();
		}

		if (Physics.SphereCast(transform.position, colliderRadius, velocity.normalized, out hit, 0.5f) && collisionAvoidTimer > 0.5f)
		{
			collisionAvoidTimer = 0f;
			failCounter++;
			variableTurnRate += 0.2f;
			target = hit.point + hit.normal * 0.5f;
			TestDirectionChange();
		}
	}

	void Update()
	{ 
		variableTurnRate = Mathf.Lerp(variableTurnRate, turnRate, Time.deltaTime);
		recursionCounter = 0;
		collisionAvoidTimer += Time.deltaTime;
		TestDirectionChange();
		var direction = target - transform.position;
		velocity = Vector3.Lerp(velocity, direction.normalized * speed, Time.deltaTime * variableTurnRate);
		transform.position += velocity * Time.deltaTime;

		Quaternion rotation = new Quaternion();
		Vector3 yProjection = Vector3.ProjectOnPlane(velocity, Vector3.up);
		// The facing is blended 20% toward its horizontal part, which keeps the object from
		// pitching fully up or down.
		Vector3 looking = Vector3.Lerp(velocity.normalized, yProjection.normalized, 0.2f);
		rotation.SetLookRotation(looking, Vector3.up);
		transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 3f);

		if (movingAudio) {
			// Volume and pitch rise with the object's speed, and the volume also drops as
			// GameManager's fadeCounter nears 1.
			movingSource.volume = (1f - GameManager.instance.fadeCounter) * volumeMultiplier * velocity.magnitude;
			movingSource.pitch = pitchMultiplier * velocity.magnitude;
		}
	}

	void InitializeAudio()
	{
		if (movingAudio != null)
		{
			movingSource = gameObject.AddComponent<AudioSource>();
			movingSource.spatialBlend = 1f;
			movingSource.loop = true;
			movingSource.clip = movingAudio;
			movingSource.volume = 0f;
			movingSource.dopplerLevel = 0f;
			movingSource.Play();
			movingSource.minDistance = 0.1f;
			movingSource.maxDistance = 10f;
		}
	}
}
