/*
 * Switches a group of lasers on and off in a repeating cycle: on for onDuration, then off for
 * offDuration. speedChange makes the cycle speed up over time. A player respawn sets the timer
 * back to offset and the speed back to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PulseSwitcher : MonoBehaviour
{
	public float onDuration = 3f;
	public float offDuration = 3f;
	float speed = 1f;
	[HideInInspector]
	public float timer;
	public Switchable[] lasers;
	bool on = true;
	public float offset;
	public bool resetOnDeath;
	public float speedChange;

	// Use this for initialization
	void Start()
	{
		SceneCamera.instance.RespawnPlayerEvent.AddListener(RespawnCallback);
		Reset();
		foreach (var laser in lasers)
		{
			// All lasers start off, so the first Update with timer below onDuration switches them
			// on.
			on = false;
			laser.SwitchOff();
		}
	}

	// Update is called once per frame
	void Update()
	{
		speed += speedChange * Time.deltaTime;
		timer += Time.deltaTime * speed;
		// For example, with onDuration 3, offDuration 3 and speed 1, the lasers are on for 3 s and
		// off for 3 s, and the timer wraps after 6 s.
		if (timer > onDuration + offDuration) {
			timer = 0f;
		}
		if (!on && timer < onDuration) {
			foreach (var laser in lasers) {
				on = true;
				laser.SwitchOn();
			}
		}
		if (on && timer >= onDuration) {
			foreach (var laser in lasers) {
				on = false;
				laser.SwitchOff();
			}
		}
	}

	void Reset()
	{
		timer = offset;
		speed = 1f;
	}

	void RespawnCallback()
	{
		Reset();
	}

	void OnDestroy()
	{
		SceneCamera.instance.RespawnPlayerEvent.RemoveListener(RespawnCallback);
	}
}
