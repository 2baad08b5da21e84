/*
 * Runs one scripted session of the game and prints what its scripts show. It opens the menu and
 * steps the level pedestal forward and back. It then plays the survival level and walks the phone
 * ahead until the player dies or ten seconds pass. Finally it reads the end screen and the saved
 * best time, then goes back to the menu. Each call on a script is followed by Engine frames before
 * its result is read, since the scripts only act inside frames.
 */
using System;
using UnityEngine;

/// <summary>
/// The start: does the engine's part (builds the scenes, runs frames, moves the phone, taps the
/// buttons) and prints what the game's scripts show.
/// </summary>
public static class Program
{
    static LevelSelectPedastal pedestal;

    public static void Main()
    {
        Engine.Reset();
        Scenes.Install();
        Scenes.Open(Scenes.Menu);
        // Half a second, 30 frames, lets the menu's scripts run Start and their first updates
        // before the pedestal is read.
        Engine.Run(0.5f);
        pedestal = GameObject.Find("Pedestal").GetComponent<LevelSelectPedastal>();
        Show("Menu");
        pedestal.NextLevel();
        Show("Next");
        pedestal.NextLevel();
        Show("Next");
        pedestal.PreviousLevel();
        pedestal.PreviousLevel();
        Show("Previous twice");

        pedestal.PlayLevel();
        Console.WriteLine("Play: loading " + GameManager.instance.loading);
        Engine.Run(2f);
        Console.WriteLine("Scene: " + GameManager.instance.gameObject.scene.name + "/" + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name
            + ", fade " + GameManager.instance.fadeCounter.ToString("0.00") + ", loading " + GameManager.instance.loading);

        Transform device = GameObject.Find("ARCamera").transform;
        SurvivalMode mode = GameObject.Find("SurvivalMode").GetComponent<SurvivalMode>();
        // At most 600 frames, ten seconds at 60 frames a second; the loop ends early once
        // SceneCamera reports the player dead.
        for (int frame = 0; frame < 600 && !SceneCamera.instance.dead; frame++)
        {
            // Moves the phone 1/60 m a frame, so 1 m/s, toward the deadly tile that BuildSurvival
            // places 3 m ahead.
            device.position += new Vector3(0f, 0f, 1f / 60f);
            Engine.Frame();
            if (frame % 60 == 0)
                Console.WriteLine("Walking: camera at " + SceneCamera.instance.transform.position + ", timer " + mode.timerTextLeft.text + mode.timerTextRight.text);
        }
        Console.WriteLine("Dead: " + SceneCamera.instance.dead + " at " + SceneCamera.instance.transform.position);
        Engine.Run(1.5f);
        Console.WriteLine("End screen: alpha " + mode.endScreen.alpha + ", time " + mode.endTimeText.text + ", " + mode.recordTimeText.text
            + ", saved record " + new Savable(Scenes.Survival + "_bestTime", 0f).GetFloat().ToString("0.00"));

        mode.MainMenu();
        Engine.Run(2f);
        // Loading the menu again makes BuildMenu build a new pedestal, so it is looked up again
        // rather than reused.
        pedestal = GameObject.Find("Pedestal").GetComponent<LevelSelectPedastal>();
        Console.WriteLine("Back in " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + ", stars " + LevelInfo.stars);
        Show("Menu");
        pedestal.NextLevel();
        Show("Next");
    }

    static void Show(string step)
    {
        Console.WriteLine(step + ": " + pedestal.playLevelText.text
            + " | play " + pedestal.playLevelButton.alpha + ", previous " + pedestal.previousLevelButton.alpha + ", next " + pedestal.nextLevelButton.alpha
            + " | unlock " + pedestal.unlockCanvas.alpha + " '" + pedestal.unlockText.text + "', info " + pedestal.infoCanvas.alpha
            + " | " + pedestal.longestTimeText.text + " | " + pedestal.easyTimeText.text + ", " + pedestal.mediumTimeText.text + ", " + pedestal.hardTimeText.text);
    }
}
