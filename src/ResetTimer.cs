using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Restarts the given pulse switchers' cycles when the player enters the trigger.
/// </summary>
public class ResetTimer : PlayerTrigger {
	public PulseSwitcher[] pulseSwitchers;

	protected override void ExecuteOnTrigger()
	{
		foreach (var x in pulseSwitchers) {
			x.timer = 0f;
		}
	}
}
