using UnityEngine;

/// <summary>
/// Access to the game's one AudioManager.
/// </summary>
public static class Music
{
	public static AudioManager InitializeAudioManager()
	{
		if (AudioManager.instance == null)
		{
			new GameObject("AudioManager").AddComponent<AudioManager>();
		}
		return AudioManager.instance;
	}
}
