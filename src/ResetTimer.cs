/*
 * When the player triggers it, restarts each listed PulseSwitcher's cycle at its on phase.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ResetTimer : PlayerTrigger {
	public PulseSwitcher[] pulseSwitchers;

	protected override void ExecuteOnTrigger()
	{
		foreach (var pulseSwitcher in pulseSwitchers) {
			pulseSwitcher.timer = 0f;
		}
	}
}
