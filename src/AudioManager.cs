using UnityEngine;

/// <summary>
/// Kept across scene loads; plays the menu chimes in turn.
/// </summary>
public class AudioManager : MonoBehaviour
{
	public AudioClip[] chimes = new AudioClip[0];
	int nextChime;
	AudioSource chimeSource;

	[HideInInspector]
	public static AudioManager instance {
		get;
		private set;
	}

	void Awake()
	{
		instance = this;
		chimeSource = gameObject.AddComponent<AudioSource>();
		DontDestroyOnLoad(gameObject);
	}

	public void PlayNextChime()
	{
		if (chimes.Length == 0)
			return;

		chimeSource.clip = chimes[nextChime];
		chimeSource.Play();
		nextChime = (nextChime + 1) % chimes.Length;
	}
}
