/*
 * Xunit tests drive the level-select menu through a simulated engine: opening scenes, advancing
 * time, browsing the pedestal's level chain, counting stars, announcing stars, placing the camera
 * at a starting point and loading levels through GameManager. Values are seeded through Savable
 * before a scene opens and read back afterwards. Test parallelization is disabled because the
 * tests share engine state, saved keys, singletons such as GameManager.instance and the static
 * LevelInfo.stars. Timings passed to Engine.Run are chosen to land inside or after the fade and
 * setup delays that the assertions depend on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this reset runs before every fact. The engine
    /// is reset before the scenes are installed so that no state carries over from an earlier test.
    /// </summary>
    public MenuTests()
    {
        Engine.Reset();
        Scenes.Install();
    }

    /// <summary>
    /// The half second of running lets the pedestal fill in its text, which is still empty at 0.1
    /// seconds.
    /// </summary>
    static LevelSelectPedastal OpenMenu()
    {
        Scenes.Open(Scenes.Menu);
        Engine.Run(0.5f);
        return GameObject.Find("Pedestal").GetComponent<LevelSelectPedastal>();
    }

    [Fact]
    public void PlayLevelSavesTheStartAndFadesIntoTheLevel()
    {
        // The AudioManager is created before the menu opens, so the first chime can be expected on
        // PlayLevel.
        AudioManager audio = Scenes.Make("Audio", Vector3.zero).AddComponent<AudioManager>();
        audio.chimes = new[] { new AudioClip { name = "chime 1" }, new AudioClip { name = "chime 2" } };
        LevelSelectPedastal pedestal = OpenMenu();
        // Start point 1, an unlock cost of 0 and one NextLevel step make level 2 ("Maze_02") the
        // playable choice.
        pedestal.startingPoint = 1;
        pedestal.firstLevel.nextLevel.starsToUnlock = 0;
        pedestal.NextLevel();
        GameManager manager = GameManager.instance;

        pedestal.PlayLevel();
        // At 0.25 seconds the fade is only partway through, so fadeCounter is checked within a
        // range and the menu is still the active scene.
        Engine.Run(0.25f);

        Assert.Equal(1, new Savable("MenuStartingPoint", 0).GetInt());
        Assert.Equal("Maze_02", new Savable("LastLevelPlayed", "").GetString());
        Assert.Equal("chime 1", audio.GetComponent<AudioSource>().clip.name);
        Assert.Equal(Scenes.Menu, manager.currentScene);
        Assert.True(manager.loading);
        Assert.InRange(manager.fadeCounter, 0.4f, 0.6f);
        Assert.Equal(Scenes.Menu, SceneManager.GetActiveScene().name);

        // At 0.55 seconds in total the level is active, but loading stays true while it fades back
        // in; by 1.15 seconds the fade is finished.
        Engine.Run(0.3f);
        Assert.Equal("Maze_02", SceneManager.GetActiveScene().name);
        Assert.True(manager.loading);
        Engine.Run(0.6f);
        Assert.False(manager.loading);
        Assert.Equal(0f, manager.fadeCounter);
        Assert.Same(manager, GameManager.instance);
        // This uses Unity's object-to-bool conversion, so it passes only if the manager was not
        // destroyed by the scene change.
        Assert.True(manager);

        manager.LoadScene(Scenes.Menu);
        Engine.Run(1.5f);
        // Back in the menu, the pedestal shows level 2 again, taken from the values saved by
        // PlayLevel.
        Assert.Equal("#2 - Spiral", GameObject.Find("Pedestal").GetComponent<LevelSelectPedastal>().playLevelText.text);
    }

    /// <summary>
    /// The default passed to Savable is the same value that is written, so the helper only seeds
    /// saved data.
    /// </summary>
    static void Save(string key, float value) => new Savable(key, value).SetFloat(value);

    static void Save(string key, string value) => new Savable(key, value).SetString(value);

    [Fact]
    public void PedestalBrowsesTheChainAndShowsEachLevel()
    {
        // With a best time of 25 and a walk of 3.5, both thresholds shown below are met: 25 is
        // more than 9 seconds and 3.5 is less than 10 meters.
        Save(Scenes.Survival + "_bestTime", 25f);
        Save(Scenes.Survival + "_shortestWalk", 3.5f);
        Scenes.Open(Scenes.Menu);
        Engine.Run(0.1f);
        var pedestal = GameObject.Find("Pedestal").GetComponent<LevelSelectPedastal>();
        Assert.Equal("", pedestal.playLevelText.text);
        Engine.Run(0.2f);

        Assert.Equal("#1 - Survival", pedestal.playLevelText.text);
        Assert.Equal(pedestal.transform.position, GameObject.Find("Survival preview(Clone)").transform.position);
        // The first level has no previous level, so that button is dimmed to 0.3 and disabled.
        Assert.Equal((0.3f, false), (pedestal.previousLevelButton.alpha, pedestal.previousLevelButton.interactable));
        Assert.Equal((1f, true), (pedestal.nextLevelButton.alpha, pedestal.nextLevelButton.interactable));
        Assert.Equal("Best time: 25.00", pedestal.longestTimeText.text);
        Assert.Equal("Less than 10 meters\nBest: 3.50 meters", pedestal.star3Text.text);
        Assert.Equal("Survive 9 seconds", pedestal.hardTimeText.text);
        Assert.Equal((pedestal.starFilled, 1f), (pedestal.hardTimeStar.sprite, pedestal.hardTimeStar.color.a));
        Assert.Equal((pedestal.starFilled, 1f), (pedestal.shortWalkStar.sprite, pedestal.shortWalkStar.color.a));
        // The level-complete star stays an outline at 0.3 alpha because no completion was seeded.
        Assert.Equal((pedestal.starOutline, 0.3f), (pedestal.levelCompleteStar.sprite, pedestal.levelCompleteStar.color.a));

        // The next level needs 1 star; the survival level's 4 unlock it, so lock it harder.
        pedestal.firstLevel.nextLevel.starsToUnlock = 5;
        pedestal.NextLevel();
        // One frame lets the preview swap and the animator flag take effect.
        Engine.Frame();
        Assert.Equal("#2 - Spiral", pedestal.playLevelText.text);
        Assert.Null(GameObject.Find("Survival preview(Clone)"));
        Assert.NotNull(GameObject.Find("Spiral preview(Clone)"));
        Assert.True(pedestal.anim.GetBool("Next"));
        // A locked level shows its unlock cost and hides the info canvas.
        Assert.Equal((1f, "5 required", 0f), (pedestal.unlockCanvas.alpha, pedestal.unlockText.text, pedestal.infoCanvas.alpha));
        Assert.Equal((0.3f, false), (pedestal.playLevelButton.alpha, pedestal.playLevelButton.interactable));

        pedestal.firstLevel.nextLevel.starsToUnlock = 0;
        pedestal.NextLevel();
        // Past level 2 the chain ends in "Coming soon", with play and next dimmed; a further
        // NextLevel stays there.
        Assert.Equal("Coming soon", pedestal.playLevelText.text);
        Assert.Equal((0f, 0f), (pedestal.unlockCanvas.alpha, pedestal.infoCanvas.alpha));
        Assert.Equal((0.3f, false), (pedestal.playLevelButton.alpha, pedestal.playLevelButton.interactable));
        Assert.Equal(0.3f, pedestal.nextLevelButton.alpha);
        pedestal.NextLevel();
        Assert.Equal("Coming soon", pedestal.playLevelText.text);

        // The best time is rewritten to 1 before browsing back, and the time text is then expected
        // to be empty.
        Save(Scenes.Survival + "_bestTime", 1f);
        pedestal.PreviousLevel();
        pedestal.PreviousLevel();
        Assert.Equal("#1 - Survival", pedestal.playLevelText.text);
        Assert.True(pedestal.anim.GetBool("Previous"));
        Assert.False(pedestal.anim.GetBool("Next"));
        Assert.Equal("", pedestal.longestTimeText.text);
        // PreviousLevel at the first level leaves the selection unchanged.
        pedestal.PreviousLevel();
        Assert.Equal("#1 - Survival", pedestal.playLevelText.text);

        // The canvas turns in quarter turns to face the camera.
        SceneCamera.instance.transform.position = new Vector3(5f, 1.5f, 1f);
        Engine.Frame();
        Assert.Equal(270f, pedestal.canvasOffset.eulerAngles.y, 2);
    }

    [Fact]
    public void LevelsCountTheirStarsOncePerMenuLoad()
    {
        Save(Scenes.Survival + "_bestTime", 25f);
        Scenes.Open(Scenes.Menu);
        // The LevelInfo is fetched right after Open, before any time runs, so its thresholds can
        // be replaced before the stars are counted.
        var first = GameObject.Find("Survival").GetComponent<LevelInfo>();
        (first.easyTime, first.mediumTime, first.hardTime) = (10f, 20f, 30f);
        first.nextLevel.starsToUnlock = 2;
        Engine.Run(0.5f);

        // Thresholds of 10, 20 and 30 against a best time of 25 give the easy and medium stars
        // only, for a total of 2.
        Assert.Equal((true, true, false), (first.easyTimeStar, first.mediumTimeStar, first.hardTimeStar));
        Assert.Equal(2, LevelInfo.stars);
        Assert.Equal((2, first), (first.nextLevel.levelNumber, first.nextLevel.previousLevel));
        Assert.Equal(3, first.nextLevel.nextLevel.levelNumber);
        var pedestal = GameObject.Find("Pedestal").GetComponent<LevelSelectPedastal>();
        pedestal.NextLevel();
        // Two stars meet the requirement of 2, so the unlock canvas is hidden and play is fully
        // shown.
        Assert.Equal((0f, 1f), (pedestal.unlockCanvas.alpha, pedestal.playLevelButton.alpha));

        Scenes.Open(Scenes.Menu);
        Engine.Run(0.5f);
        // Reopening the menu counts the stars anew with the level's own thresholds, giving 3
        // rather than adding to the earlier 2.
        Assert.Equal(3, LevelInfo.stars);
    }

    [Fact]
    public void NewStarsAreAnnouncedOnceOnTheLastPedestal()
    {
        Save("Star1Message", "Survived 3 seconds");
        Save("Star3Message", "Walked less than 10 meters");
        Scenes.Open(Scenes.Menu);
        Engine.Run(1.2f);
        var hud = LaserMazerHUD.instance;
        Assert.Equal(("Survived 3 seconds", hud.starFilled), (hud.starText.text, hud.starImage.sprite));
        Assert.True(hud.starCanvas.alpha > 0f);
        // Each message is cleared from saved data once it is shown, so it is announced only once.
        Assert.Equal("", new Savable("Star1Message", "x").GetString());
        Engine.Run(4f);
        // Star 3 is shown with the outline sprite, after about four seconds per message.
        Assert.Equal(("Walked less than 10 meters", hud.starOutline), (hud.starText.text, hud.starImage.sprite));
        Engine.Run(4f);
        Assert.Equal(0f, hud.starCanvas.alpha);

        // Another pedestal's start point: nothing is shown and the message waits.
        new Savable("MenuStartingPoint", 0).SetInt(1);
        Save("Star1Message", "Again");
        Scenes.Open(Scenes.Menu);
        Engine.Run(2f);
        Assert.Equal("", LaserMazerHUD.instance.starText.text);
        Assert.Equal("Again", new Savable("Star1Message", "").GetString());
    }

    [Fact]
    public void MenuStartsAtTheSavedStartingPoint()
    {
        new Savable("MenuStartingPoint", 0).SetInt(1);
        Scenes.Open(Scenes.Menu);
        // The camera is placed when the scene opens, with no time run.
        Assert.Equal(new Vector3(10f, 1.5f, -3f), SceneCamera.instance.transform.position);
        Assert.Equal(90f, SceneCamera.instance.transform.eulerAngles.y, 2);

        MenuStartingPoints.instance.SetStartingPoint(0);
        // A default of 5 on this read shows that 0 was actually written.
        Assert.Equal(0, new Savable("MenuStartingPoint", 5).GetInt());
    }

    [Fact]
    public void MainMenuButtonLoadsThroughTheManager()
    {
        GameManager manager = Scenes.Make("GameManager", Vector3.zero).AddComponent<GameManager>();
        OpenMenu();
        Scenes.Make("Buttons", Vector3.zero).AddComponent<MainMenu>().LoadScene(Scenes.Survival);
        // Loading goes through the manager that was created beforehand, so the menu stays active
        // while the fade runs.
        Engine.Run(0.3f);
        Assert.True(GameManager.instance.loading);
        Assert.Equal(Scenes.Menu, SceneManager.GetActiveScene().name);
        Engine.Run(1f);
        Assert.Equal(Scenes.Survival, SceneManager.GetActiveScene().name);
        Assert.Equal((manager, false), (GameManager.instance, manager.loading));
    }
}
