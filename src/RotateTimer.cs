/*
 * Turns the object once per PulseSwitcher cycle, like a clock hand.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RotateTimer : MovingObject {
	public PulseSwitcher pulseSwitcher;

	protected override void MoveObject()
	{
		// For example, a timer of 1.5 in a 3 + 3 second cycle gives 0.25, which is a 90° turn.
		var percent = pulseSwitcher.timer / (pulseSwitcher.onDuration + pulseSwitcher.offDuration);
		transform.localEulerAngles = new Vector3(0f, percent * 360f, 0f);
	}

	protected override void OnReset()
	{
		transform.localEulerAngles = Vector3.zero;
	}
}
