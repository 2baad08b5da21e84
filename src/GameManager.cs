using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Kept across scene loads: remembers the scene to return to and fades the screen around scene
/// loads and respawns.
/// </summary>
public class GameManager : MonoBehaviour
{
	public enum FadeDirection
	{
		Up,
		Down
	}

	public float fadeDuration = 0.5f;
	[HideInInspector]
	public string currentScene;
	[HideInInspector]
	public float fadeCounter;
	[HideInInspector]
	public bool loading;

	[HideInInspector]
	public static GameManager instance {
		get;
		private set;
	}

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void LoadScene(string sceneName)
	{
		StartCoroutine(LoadSceneCoro(sceneName));
	}

	IEnumerator LoadSceneCoro(string sceneName)
	{
		loading = true;
		yield return DoFadeCoro(FadeDirection.Up, Color.black);
		SceneManager.LoadScene(sceneName);
		// The load takes effect at the end of this frame.
		yield return null;
		yield return DoFadeCoro(FadeDirection.Down, Color.black);
		loading = false;
	}

	/// <summary>
	/// Moves fadeCounter to 1 (Up) or 0 (Down) in unscaled time, so it runs while time is slowed.
	/// </summary>
	public IEnumerator DoFadeCoro(FadeDirection direction, Color color)
	{
		float target = direction == FadeDirection.Up ? 1f : 0f;
		do
		{
			if (SceneCamera.instance)
				SceneCamera.instance.fadeColor = color;
			fadeCounter = Mathf.Clamp01(fadeCounter + (target - fadeCounter > 0f ? 1f : -1f) * Time.unscaledDeltaTime / fadeDuration);
			yield return null;
		}
		while (fadeCounter != target);
	}
}
