using UnityEngine;

/// <summary>
/// One level of a menu chain, with its goals and the progress saved under its scene name.
/// </summary>
public class LevelInfo : MonoBehaviour
{
	public string sceneName;
	public string displayName;
	public bool displayLevelNumber = true;
	public bool displayOnly;
	public int starsToUnlock;
	public GameObject levelPreview;
	public LevelInfo nextLevel;
	public float maxDistance = 10f;
	public float easyTime;
	public float mediumTime;
	public float hardTime;
	[HideInInspector]
	public LevelInfo previousLevel;
	[HideInInspector]
	public int levelNumber;

	/// <summary>
	/// Earned stars of all levels in the scene.
	/// </summary>
	public static int stars;

	public float bestTime { get { return new Savable(sceneName + "_bestTime", 0f).GetFloat(); } }
	public bool levelCompleted { get { return new Savable(sceneName + "_levelCompleted", 0).GetInt() == 1; } }
	public bool allDronesCaught { get { return new Savable(sceneName + "_allDronesCaught", 0).GetInt() == 1; } }
	// 10000 means no walk recorded.
	public float shortestWalk { get { return new Savable(sceneName + "_shortestWalk", 10000f).GetFloat(); } }
	public bool shortWalk { get { return shortestWalk < maxDistance; } }
	// A goal of 0 means the level has no such goal.
	public bool easyTimeStar { get { return easyTime > 0f && bestTime >= easyTime; } }
	public bool mediumTimeStar { get { return mediumTime > 0f && bestTime >= mediumTime; } }
	public bool hardTimeStar { get { return hardTime > 0f && bestTime >= hardTime; } }

	// Every Awake runs before any Start, so the total starts from zero on each scene load.
	void Awake()
	{
		stars = 0;
	}

	void Start()
	{
		bool[] earned = { levelCompleted, allDronesCaught, shortWalk, easyTimeStar, mediumTimeStar, hardTimeStar };
		foreach (bool star in earned)
		{
			if (star)
				stars++;
		}
	}

	/// <summary>
	/// Numbers the chain from this level and links each level to the one before it.
	/// </summary>
	public void InitializeFirstLevel()
	{
		LevelInfo previous = null;
		int number = 1;
		for (LevelInfo level = this; level != null; level = level.nextLevel)
		{
			level.previousLevel = previous;
			level.levelNumber = number++;
			previous = level;
		}
	}
}
