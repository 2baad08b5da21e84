/*
 * After four seconds, plays the tutorial movie full screen if the saved flag says it has not been
 * played, sets that flag, then loads the Calibration scene either way.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TutorialPlay : MonoBehaviour
{
    float delay = 4.0f;
    void Update()
    {
        delay -= Time.deltaTime;

        if (delay > 0.0f)
            return;

        Savable tutorialPlayedSavable = new Savable("TutorialPlayed", 0);

        if (tutorialPlayedSavable.GetInt() != 1)
        {
            tutorialPlayedSavable.SetInt(1);

            Handheld.PlayFullScreenMovie("LaserMazer_Tutorial_v001.mp4", Color.black, FullScreenMovieControlMode.Hidden);
        }

        SceneManager.LoadScene("Calibration");


    }
}
