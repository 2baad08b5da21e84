/*
 * Runs a level-select pedestal. It walks a linked chain of LevelInfo assets that starts at
 * firstLevel, spawns a preview of the selected level, and fills the buttons, the lock panel and
 * the star texts from that level's data. Start restores the last played level after a short delay.
 * If this pedestal is the saved menu starting point, Start also shows the pending star messages.
 * NextLevel and PreviousLevel move along the chain with sound and animation, and PlayLevel saves
 * the selection and the starting point before it loads the level's scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class LevelSelectPedastal : MonoBehaviour
{
	public string lastLevelPlayedVariable = "LastLevelPlayed";
	/// <summary>
	/// Holds the scene name of the selected level under the key in lastLevelPlayedVariable; it
	/// defaults to firstLevel's sceneName and is only written in PlayLevel.
	/// </summary>
	Savable lastLevelPlayed;
	public LevelInfo firstLevel;
	/// <summary>
	/// The spawned preview of currentLevel; ActivateLevel destroys it before spawning the next, so
	/// at most one preview exists per pedestal.
	/// </summary>
	GameObject levelPreview;
	LevelInfo currentLevel;
	public CanvasGroup nextLevelButton;
	public CanvasGroup previousLevelButton;
	public CanvasGroup playLevelButton;
	public Text playLevelText;
	public AudioClip changeLevelAudio;
	public Animator anim;
	public string nextTrigger;
	public string previousTrigger;
	/// <summary>
	/// Compared in Start with the saved "MenuStartingPoint" value, and saved through
	/// MenuStartingPoints in PlayLevel so the menu camera reopens at this pedestal.
	/// </summary>
	public int startingPoint;
	public Text longestTimeText;
	public Text levelsCompletedText;
	public Transform canvasOffset;
	public Image levelCompleteStar;
	public Image dronesCaughtStar;
	public Image shortWalkStar;
	public Image easyTimeStar;
	public Image mediumTimeStar;
	public Image hardTimeStar;
	public Text easyTimeText;
	public Text mediumTimeText;
	public Text hardTimeText;
	public Sprite starOutline;
	public Sprite starFilled;
	public Text star3Text;
	Savable realDistanceTraveled;
	public CanvasGroup unlockCanvas;
	public Text unlockText;
	public CanvasGroup infoCanvas;
	public bool demoMode;

	// Use this for initialization
	void Start()
	{
		firstLevel.InitializeFirstLevel();
		lastLevelPlayed = new Savable(lastLevelPlayedVariable, firstLevel.sceneName);
		realDistanceTraveled = new Savable("realDistanceTraveled", 0f);

		Savable startingPointSavable = new Savable("MenuStartingPoint", 0);
		// When several pedestals share the menu, only the one the player last launched from shows
		// the star messages.
		if (startingPoint == startingPointSavable.GetInt()) {
			StartCoroutine(NewStars());
		}

		// ActivateLevel runs 0.2 s after Start rather than inside it.
		StartCoroutine(LateStart(0.2f));
	}

	IEnumerator LateStart(float delay) {
		yield return new WaitForSeconds(delay);
		ActivateLevel(lastLevelPlayed.GetString());
	}
	
	// Update is called once per frame
	void Update()
	{
		Vector3 playerSight = SceneCamera.instance.transform.position - transform.position;
		playerSight = Vector3.ProjectOnPlane(playerSight, Vector3.up).normalized;

		// A dot product of at least 0.5 means the canvas's back faces within 60° of the player's
		// flattened direction; the canvas turns a quarter turn at a time until it does.
		while (Vector3.Dot(playerSight, -canvasOffset.forward) < 0.5f)
		{
			canvasOffset.Rotate(new Vector3(0f, 90f, 0f));
		}
	}

	IEnumerator NewStars()
	{
		yield return new WaitForSeconds(1f);

		Savable star1Savable = new Savable("Star1Message", string.Empty);
		LaserMazerHUD.instance.ShowStar(star1Savable.GetString(), true);
		// Each message is cleared once shown, so it appears only after the run that stored it.
		star1Savable.SetString(string.Empty);

		Savable star3Savable = new Savable("Star3Message", string.Empty);
		// Unlike the other two messages, this one's flag comes from the current level's shortWalk.
		LaserMazerHUD.instance.ShowStar(star3Savable.GetString(), currentLevel.shortWalk);
		star3Savable.SetString(string.Empty);

		Savable star2Savable = new Savable("Star2Message", string.Empty);
		LaserMazerHUD.instance.ShowStar(star2Savable.GetString(), true);
		star2Savable.SetString(string.Empty);
	}

	void ActivateLevel(string sceneName)
	{
		if (levelPreview != null)
			Destroy(levelPreview);

		// The search follows nextLevel links from firstLevel, so sceneName has to be one of the
		// chain's scene names.
		currentLevel = firstLevel;
		while (sceneName != currentLevel.sceneName)
		{
			currentLevel = currentLevel.nextLevel;
		}

		levelPreview = Instantiate(currentLevel.levelPreview, transform.position, transform.rotation);
		// TurnOnButtons runs before the lock check, so the locked branch can override its
		// play-button state.
		TurnOnButtons();

		// A level is open once the total star count reaches its threshold; with 5 stars and
		// starsToUnlock 6 it stays locked and shows "6 required". demoMode opens every level.
		if (LevelInfo.stars >= currentLevel.starsToUnlock || demoMode)
		{
			unlockCanvas.alpha = 0f;

			if (currentLevel.displayOnly)
			{
				infoCanvas.alpha = 0f;
			}
			else
			{
				infoCanvas.alpha = 1f;
			}

			InitializeInfo(sceneName);
		}
		else
		{
			unlockCanvas.alpha = 1f;
			unlockText.text = currentLevel.starsToUnlock + " required";
			infoCanvas.alpha = 0f;
			playLevelButton.alpha = 0.3f;
			playLevelButton.interactable = false;
		}
	}

	void InitializeInfo(string sceneName)
	{
		if (longestTimeText)
		{
			// A best time of 1 second or less counts as no record, and the text is left blank.
			if (currentLevel.bestTime > 1f)
			{
				longestTimeText.text = "Best time: " + currentLevel.bestTime.ToString("0.00");
			}
			else
			{
				longestTimeText.text = string.Empty;
			}
		}

		// Each star block below is skipped when its Image is unassigned; an earned star is filled
		// and opaque, an unearned one is an outline at 30% alpha.
		if (levelCompleteStar)
		{
			if (currentLevel.levelCompleted)
			{
				levelCompleteStar.sprite = starFilled;
				levelCompleteStar.color = new Color(1f, 1f, 1f, 1f);
			}
			else
			{
				levelCompleteStar.sprite = starOutline;
				levelCompleteStar.color = new Color(1f, 1f, 1f, 0.3f);
			}
		}

		if (dronesCaughtStar)
		{
			if (currentLevel.allDronesCaught)
			{
				dronesCaughtStar.sprite = starFilled;
				dronesCaughtStar.color = new Color(1f, 1f, 1f, 1f);
			}
			else
			{
				dronesCaughtStar.sprite = starOutline;
				dronesCaughtStar.color = new Color(1f, 1f, 1f, 0.3f);
			}
		}

		if (shortWalkStar)
		{
			star3Text.text = "Less than " + currentLevel.maxDistance.ToString("0") + " meters";
			// A shortestWalk of 10000 or more counts as no recorded walk. "#####.00" prints 12.3
			// as "12.30" and 0.5 as ".50".
			if (currentLevel.shortestWalk < 10000f)
				star3Text.text += "\nBest: " + currentLevel.shortestWalk.ToString("#####.00") + " meters";

			if (currentLevel.shortWalk)
			{
				shortWalkStar.sprite = starFilled;
				shortWalkStar.color = new Color(1f, 1f, 1f, 1f);
			}
			else
			{
				shortWalkStar.sprite = starOutline;
				shortWalkStar.color = new Color(1f, 1f, 1f, 0.3f);
			}
		}

		if (easyTimeStar)
		{
			easyTimeText.text = "Survive " + currentLevel.easyTime.ToString("0") + " seconds";

			if (currentLevel.easyTimeStar)
			{
				easyTimeStar.sprite = starFilled;
				easyTimeStar.color = new Color(1f, 1f, 1f, 1f);
			}
			else
			{
				easyTimeStar.sprite = starOutline;
				easyTimeStar.color = new Color(1f, 1f, 1f, 0.3f);
			}
		}
		if (mediumTimeStar)
		{
			mediumTimeText.text = "Survive " + currentLevel.mediumTime.ToString("0") + " seconds";

			if (currentLevel.mediumTimeStar)
			{
				mediumTimeStar.sprite = starFilled;
				mediumTimeStar.color = new Color(1f, 1f, 1f, 1f);
			}
			else
			{
				mediumTimeStar.sprite = starOutline;
				mediumTimeStar.color = new Color(1f, 1f, 1f, 0.3f);
			}
		}
		if (hardTimeStar)
		{
			hardTimeText.text = "Survive " + currentLevel.hardTime.ToString("0") + " seconds";

			if (currentLevel.hardTimeStar)
			{
				hardTimeStar.sprite = starFilled;
				hardTimeStar.color = new Color(1f, 1f, 1f, 1f);
			}
			else
			{
				hardTimeStar.sprite = starOutline;
				hardTimeStar.color = new Color(1f, 1f, 1f, 0.3f);
			}
		}
	}

	void TurnOnButtons()
	{
		// These link checks use UnityEngine.Object's bool conversion, so an unassigned link greys
		// out that button.
		if (currentLevel.previousLevel)
		{
			previousLevelButton.interactable = true;
			previousLevelButton.alpha = 1f;
		}
		else
		{
			previousLevelButton.interactable = false;
			previousLevelButton.alpha = 0.3f;
		}

		if (currentLevel.nextLevel)
		{
			nextLevelButton.interactable = true;
			nextLevelButton.alpha = 1f;
		}
		else
		{
			nextLevelButton.interactable = false;
			nextLevelButton.alpha = 0.3f;
		}

		playLevelText.text = currentLevel.displayName;

		// For example, levelNumber 3 with displayName "Cave" shows "#3 - Cave".
		if (currentLevel.displayLevelNumber)
		{
			playLevelText.text = "#" + currentLevel.levelNumber + " - " + currentLevel.displayName;
		}

		if (currentLevel.displayOnly)
		{
			playLevelButton.interactable = false;
			playLevelButton.alpha = 0.3f;
		}
		else
		{
			playLevelButton.interactable = true;
			playLevelButton.alpha = 1f;
		}
	}

	public void NextLevel()
	{
		// At either end of the chain the click does nothing: no sound and no animation.
		if (!currentLevel.nextLevel)
			return;

		ActivateLevel(currentLevel.nextLevel.sceneName);
		AudioSource.PlayClipAtPoint(changeLevelAudio, transform.position, 0.8f);
		// Both triggers are cleared first so that a trigger set by an earlier click cannot fire
		// along with the new one.
		ResetTriggers();
		anim.SetTrigger(nextTrigger);
	}

	public void PreviousLevel()
	{
		if (!currentLevel.previousLevel)
			return;

		ActivateLevel(currentLevel.previousLevel.sceneName);
		AudioSource.PlayClipAtPoint(changeLevelAudio, transform.position, 0.8f);
		ResetTriggers();
		anim.SetTrigger(previousTrigger);
	}

	public void PlayLevel()
	{
		// Both values are saved before the scene loads, so the menu reopens at this pedestal with
		// this level selected.
		MenuStartingPoints.instance.SetStartingPoint(startingPoint);
		lastLevelPlayed.SetString(currentLevel.sceneName);

		AudioManager audioManager = Music.InitializeAudioManager();
		audioManager.PlayNextChime();
		GameManager.instance.currentScene = gameObject.scene.name;
		GameManager.instance.LoadScene(currentLevel.sceneName);
	}

	void ResetTriggers()
	{
		anim.ResetTrigger(nextTrigger);
		anim.ResetTrigger(previousTrigger);
	}
}
