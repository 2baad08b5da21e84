/*
 * Runs a survival round: it counts time while the player is alive and shows it on two texts. On
 * death it compares the time with a best time saved per scene, then fades the main HUD out and the
 * end screen in. Replay respawns the player, and the respawn callback resets the timer and
 * restores the HUD. Automatic respawn is turned off, so the round ends only through Replay or
 * MainMenu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SurvivalMode : MonoBehaviour {
	float timer;
	public Text timerTextLeft;
	public Text timerTextRight;
	public CanvasGroup endScreen;
	public Text endTimeText;
	public Text recordTimeText;
	Savable bestTime;

	// Use this for initialization
	void Start () {
		// The key includes the scene name, so each survival scene keeps its own record.
		bestTime = new Savable(gameObject.scene.name + "_bestTime", 0f);
		SceneCamera.instance.RespawnPlayerEvent.AddListener(RespawnCallback);
		SceneCamera.instance.PlayerDeathEvent.AddListener(DeathCallback);
		SceneCamera.instance.autoRespawn = false;
		SceneCamera.instance.lockRotationWhenLookingDown = true;
		Restart();
	}
	
	// Update is called once per frame
	void Update () {
		// The timer stops while the player is dead, so the time shown on the end screen stays
		// fixed.
		if (!SceneCamera.instance.dead) {
			timer += Time.deltaTime;
		}

		// Whole and fractional seconds are drawn as separate texts; 12.345 shows "12" and ".35".
		int hundredths = (int)(timer * 100f + 0.5f);
		timerTextRight.text = (hundredths % 100 / 100f).ToString(".00");
		timerTextLeft.text = (hundredths / 100).ToString("0");
	}

	void Restart()
	{
		timer = 0f;
	}

	void DeathCallback()
	{
		float bestTimeValue = bestTime.GetFloat();

		endTimeText.text = timer.ToString("0.00");

		// Only a strictly longer time sets a new record; an equal time shows the existing one.
		if (timer > bestTimeValue)
		{
			bestTime.SetFloat(timer);
			recordTimeText.text = "New Record!";
		}
		else
		{
			recordTimeText.text = "Record: " + bestTimeValue.ToString("0.00");
		}

		StartCoroutine(ActivateEndScreen());
	}

	IEnumerator ActivateEndScreen()
	{
		SceneCamera.instance.masterCanvas.interactable = false;
		timerTextLeft.color = new Color(1f, 1f, 1f, 0f);
		timerTextRight.color = new Color(1f, 1f, 1f, 0f);

		// Both fades step by Time.unscaledDeltaTime, so they do not depend on Time.timeScale; they
		// take about one second at full rates.
		while (SceneCamera.instance.masterCanvas.alpha > 0f || endScreen.alpha < 1f)
		{
			SceneCamera.instance.masterCanvas.alpha -= Time.unscaledDeltaTime;
			endScreen.alpha += Time.unscaledDeltaTime;
			yield return null;
		}

		endScreen.interactable = true;
		endScreen.blocksRaycasts = true;
	}

	public void MainMenu()
	{
		endScreen.interactable = false;
		endScreen.blocksRaycasts = false;
		GameManager.instance.LoadScene("3DMenu_v001");
	}

	public void Replay()
	{
		endScreen.interactable = false;
		endScreen.blocksRaycasts = false;
		// RespawnPlayer leads to RespawnCallback, which resets the timer and restores the HUD.
		SceneCamera.instance.RespawnPlayer();
	}

	void RespawnCallback()
	{
		Restart();
		endScreen.alpha = 0f;
		endScreen.interactable = false;
		endScreen.blocksRaycasts = false;
		SceneCamera.instance.masterCanvas.alpha = 1f;
		SceneCamera.instance.masterCanvas.interactable = true;
		timerTextLeft.color = new Color(1f, 1f, 1f, 1f);
		timerTextRight.color = new Color(1f, 1f, 1f, 1f);
	}

	void OnDestroy()
	{
		SceneCamera.instance.RespawnPlayerEvent.RemoveListener(RespawnCallback);
		SceneCamera.instance.PlayerDeathEvent.RemoveListener(DeathCallback);
	}
}
