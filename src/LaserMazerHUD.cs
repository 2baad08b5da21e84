using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows star messages one after another, each for a few seconds, with a filled or outlined star.
/// </summary>
public class LaserMazerHUD : MonoBehaviour
{
	public CanvasGroup starCanvas;
	public Text starText;
	public Image starImage;
	public Sprite starFilled;
	public Sprite starOutline;
	public float showTime = 3f;
	Queue<KeyValuePair<string, bool>> messages = new Queue<KeyValuePair<string, bool>>();
	bool showing;

	[HideInInspector]
	public static LaserMazerHUD instance {
		get;
		private set;
	}

	void Awake()
	{
		instance = this;
	}

	public void ShowStar(string message, bool earned)
	{
		if (string.IsNullOrEmpty(message))
			return;

		messages.Enqueue(new KeyValuePair<string, bool>(message, earned));
		if (!showing)
			StartCoroutine(ShowMessages());
	}

	// Unscaled time, so messages still pass while the game slows time.
	IEnumerator ShowMessages()
	{
		showing = true;
		while (messages.Count > 0)
		{
			KeyValuePair<string, bool> message = messages.Dequeue();
			starText.text = message.Key;
			starImage.sprite = message.Value ? starFilled : starOutline;

			while (starCanvas.alpha < 1f)
			{
				starCanvas.alpha += Time.unscaledDeltaTime * 2f;
				yield return null;
			}
			for (float shown = 0f; shown < showTime; shown += Time.unscaledDeltaTime)
			{
				yield return null;
			}
			while (starCanvas.alpha > 0f)
			{
				starCanvas.alpha -= Time.unscaledDeltaTime * 2f;
				yield return null;
			}
		}
		showing = false;
	}
}
