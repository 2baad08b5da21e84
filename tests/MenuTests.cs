using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    public MenuTests()
    {
        Engine.Reset();
        Scenes.Install();
    }

    static LevelSelectPedastal OpenMenu()
    {
        Scenes.Open(Scenes.Menu);
        Engine.Run(0.5f);
        return GameObject.Find("Pedestal").GetComponent<LevelSelectPedastal>();
    }

    [Fact]
    public void PlayLevelSavesTheStartAndFadesIntoTheLevel()
    {
        AudioManager audio = Scenes.Make("Audio", Vector3.zero).AddComponent<AudioManager>();
        audio.chimes = new[] { new AudioClip { name = "chime 1" }, new AudioClip { name = "chime 2" } };
        LevelSelectPedastal pedestal = OpenMenu();
        pedestal.startingPoint = 1;
        pedestal.firstLevel.nextLevel.starsToUnlock = 0;
        pedestal.NextLevel();
        GameManager manager = GameManager.instance;

        pedestal.PlayLevel();
        Engine.Run(0.25f);

        Assert.Equal(1, new Savable("MenuStartingPoint", 0).GetInt());
        Assert.Equal("Maze_02", new Savable("LastLevelPlayed", "").GetString());
        Assert.Equal("chime 1", audio.GetComponent<AudioSource>().clip.name);
        Assert.Equal(Scenes.Menu, manager.currentScene);
        Assert.True(manager.loading);
        Assert.InRange(manager.fadeCounter, 0.4f, 0.6f);
        Assert.Equal(Scenes.Menu, SceneManager.GetActiveScene().name);

        Engine.Run(0.3f);
        Assert.Equal("Maze_02", SceneManager.GetActiveScene().name);
        Assert.True(manager.loading);
        Engine.Run(0.6f);
        Assert.False(manager.loading);
        Assert.Equal(0f, manager.fadeCounter);
        Assert.Same(manager, GameManager.instance);
        Assert.True(manager);

        manager.LoadScene(Scenes.Menu);
        Engine.Run(1.5f);
        Assert.Equal("#2 - Spiral", GameObject.Find("Pedestal").GetComponent<LevelSelectPedastal>().playLevelText.text);
    }
}
