/*
 * These xUnit tests drive the camera, recalibration overlay, tutorial and platform detection
 * scripts through the stub engine. Each test starts from a reset engine, stands a rig, and then
 * either feeds device motion step by step with Rig.Walk or advances simulated time with Engine.Run
 * and Engine.Frame. It then asserts on positions, flags, overlay alphas and saved values. The
 * distances in the tests expect walk, 1/60 m along z, to add up to 1 m over 60 steps.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.XR.iOS;
using Xunit;

public class CameraTests
{
    /// <summary>
    /// This is one step of 1/60 m along z, so 60 steps make 1 m, and multiples give faster walking:
    /// walk * 3 covers 3 m in 60 steps.
    /// </summary>
    static readonly Vector3 walk = new Vector3(0f, 0f, 1f / 60f);

    /// <summary>
    /// xUnit builds a new instance for every test, so this constructor resets the engine before
    /// each one.
    /// </summary>
    public CameraTests() => Engine.Reset();

    [Fact]
    public void CameraFollowsThePhone()
    {
        SceneCamera sceneCamera = Rig.Stand(90f);
        Vector3 start = sceneCamera.transform.position;
        // The rig is expected to put the camera 1.5 m up, checked to two decimals.
        Assert.Equal(1.5f, start.y, 2);

        Rig.Walk(walk, 60);
        // With the rig stood at 90, walking 1 m along z is expected to move the camera 1 m along
        // world x, and that metre is expected to be both tracked and saved under
        // realDistanceTraveled.
        Assert.Equal(start + new Vector3(1f, 0f, 0f), sceneCamera.transform.position);
        Assert.Equal(1f, sceneCamera.realDistanceTraveled, 2);
        Assert.Equal(1f, new Savable("realDistanceTraveled", 0f).GetFloat(), 2);

        // Turning the device 10 degrees is expected to bring the camera's yaw to 90 + 10 = 100,
        // and 30 steps of 0.2/30 m upward are expected to raise the camera from 1.5 to 1.7 m.
        Rig.device.rotation = Quaternion.Euler(0f, 10f, 0f);
        Rig.Walk(new Vector3(0f, 0.2f / 30f, 0f), 30);
        Assert.Equal(100f, sceneCamera.transform.eulerAngles.y, 1);
        Assert.Equal(1.7f, sceneCamera.transform.position.y, 2);

        // A tracking jump is dropped, and a paused app does not move.
        Vector3 before = sceneCamera.transform.position;
        // A 0.5 m move in one step, thirty times a normal step, is expected to leave both the
        // position and the 1 m total unchanged.
        Rig.Walk(new Vector3(0f, 0f, 0.5f), 1);
        sceneCamera.gameObject.SendMessage("OnApplicationPause", true);
        Rig.Walk(walk, 30);
        Assert.Equal(before, sceneCamera.transform.position);
        Assert.Equal(1f, sceneCamera.realDistanceTraveled, 2);
    }

    [Fact]
    public void RunningLocksAndKeysFreezeTheCamera()
    {
        SceneCamera sceneCamera = Rig.Stand();
        // Walking at 3 m per 60 steps is expected to raise the dontRun warning above 0.1 and
        // freeze the camera; five seconds standing still should fade the warning back to 0.
        Rig.Walk(walk * 3f, 60);
        Assert.True(sceneCamera.dontRun.alpha > 0.1f);
        Vector3 frozen = sceneCamera.transform.position;
        Rig.Walk(walk, 30);
        Assert.Equal(frozen, sceneCamera.transform.position);
        Engine.Run(5f);
        Assert.Equal(0f, sceneCamera.dontRun.alpha);

        // Each of three holds is tried in turn: the static locked flag, the R key and
        // trackingLock. Each is expected to freeze the camera for 10 steps and to release it once
        // cleared; clearing it also keeps one hold from leaking into the next.
        foreach (Action<bool> hold in new Action<bool>[] { on => SceneCamera.locked = on, on => Input.SetKey(KeyCode.R, on), on => sceneCamera.trackingLock = on })
        {
            hold(true);
            Vector3 before = sceneCamera.transform.position;
            Rig.Walk(walk, 10);
            Assert.Equal(before, sceneCamera.transform.position);
            hold(false);
            Rig.Walk(walk, 10);
            Assert.NotEqual(before, sceneCamera.transform.position);
        }

        // Pressing K is expected to kill the player within a single frame.
        Input.SetKey(KeyCode.K, true);
        Engine.Frame();
        Assert.True(sceneCamera.dead);
    }

    [Fact]
    public void GravityFloorsAndWalls()
    {
        SceneCamera sceneCamera = Rig.Stand();
        Assert.Equal("Floor", sceneCamera.floorCollider.name);
        // The wall is 1 m wide and centred on x = -2, so its near face is at -1.5. Walking 1.5 m
        // toward it is expected to stop the camera between -1.5 and -1.2, held off that face.
        Scenes.Box("Wall", new Vector3(-2f, 1f, 0f), new Vector3(1f, 2f, 1f));
        Scenes.Box("Lower floor", new Vector3(0f, -2.5f, 12f), new Vector3(20f, 1f, 4f));

        Rig.Walk(new Vector3(-1f / 60f, 0f, 0f), 90);
        Assert.InRange(sceneCamera.transform.position.x, -1.5f, -1.2f);

        // 450 steps at 1.5 m per 60 cover 11.25 m, which lands on the lower floor; its top at -2.5
        // + 0.5 = -2 is expected to put the camera at -2 + 1.5. The drop is expected to play the
        // AudioSource on the third camera collider without killing the player.
        Rig.Walk(walk * 1.5f, 450);
        Assert.Equal("Lower floor", sceneCamera.floorCollider.name);
        Assert.Equal(-2f + 1.5f, sceneCamera.transform.position.y, 1);
        Assert.True(sceneCamera.colliders[2].GetComponent<AudioSource>().isPlaying);
        Assert.False(sceneCamera.dead);

        sceneCamera.autoRespawn = false;
        // 150 more steps, 3.75 m, carry the camera past the lower floor's far edge at z 14. With
        // autoRespawn off, the fall is expected to end in death only after about two more seconds.
        Rig.Walk(walk * 1.5f, 150);
        Assert.Null(sceneCamera.floorCollider);
        Assert.True(sceneCamera.transform.position.y < -1f);
        Assert.False(sceneCamera.dead);
        Engine.Run(2f);
        Assert.True(sceneCamera.dead);
    }

    [Fact]
    public void DeathRespawnAndWarp()
    {
        SceneCamera sceneCamera = Rig.Stand();
        // The respawn point is read before the player moves, so the later check can compare
        // against it.
        Vector3 respawn = sceneCamera.respawnPoint;
        int deaths = 0, respawns = 0;
        sceneCamera.PlayerDeathEvent.AddListener(() => deaths++);
        sceneCamera.RespawnPlayerEvent.AddListener(() => respawns++);
        Rig.Walk(walk, 60);

        sceneCamera.KillPlayer();
        Assert.True(sceneCamera.dead);
        // 0.6 s is expected to complete one death and one respawn back at the respawn z, with the
        // player left invincible, so the next KillPlayer is ignored.
        Engine.Run(0.6f);
        Assert.Equal((1, 1, false, true), (deaths, respawns, sceneCamera.dead, sceneCamera.invincible));
        Assert.Equal(respawn.z, sceneCamera.transform.position.z, 2);
        sceneCamera.KillPlayer();
        Assert.False(sceneCamera.dead);
        Engine.Run(0.6f);
        // Another 0.6 s is expected to bring the fade counter back to 0 and end invincibility.
        Assert.Equal((0f, false), (GameManager.instance.fadeCounter, sceneCamera.invincible));

        // Once a scene load has begun, a death is expected not to respawn, leaving two deaths
        // against one respawn.
        GameManager.instance.LoadScene("Elsewhere");
        sceneCamera.KillPlayer();
        Engine.Run(0.3f);
        Assert.Equal((2, 1, true), (deaths, respawns, sceneCamera.dead));

        Engine.Reset();
        // A 1 s warp from z 0 to z 4 is expected to be roughly halfway, between 1.5 and 2.5, at
        // 0.5 s and finished by 1.1 s.
        Rig.Stand().Warp(Vector3.zero, new Vector3(0f, 0f, 4f), 1f);
        Engine.Run(0.5f);
        Assert.InRange(SceneCamera.instance.transform.position.z, 1.5f, 2.5f);
        Engine.Run(0.6f);
        Assert.Equal(4f, SceneCamera.instance.transform.position.z, 2);
    }

    [Fact]
    public void DistanceDisplayShowsTheTotal()
    {
        // A saved 41.6 is expected to read as 42 meters, and after 1 m more, 42.6, to read as 43,
        // so neither value shows its whole part only.
        new Savable("realDistanceTraveled", 0f).SetFloat(41.6f);
        GameObject display = Scenes.Make("Display", Vector3.zero);
        display.AddComponent<TextMesh>();
        display.AddComponent<TotalDistanceTraveledDisplay>();
        Rig.Stand();
        Assert.Equal("Total distance traveled: 42 meters", display.GetComponent<TextMesh>().text);
        Rig.Walk(walk, 60);
        Assert.Equal("Total distance traveled: 43 meters", display.GetComponent<TextMesh>().text);
    }

    /// <summary>
    /// This builds a hidden overlay carrying the Recalibrating script, returning the CanvasGroup
    /// whose alpha the tests watch.
    /// </summary>
    static CanvasGroup Recalibrating()
    {
        CanvasGroup overlay = Scenes.Make("Recalibrating", Vector3.zero).AddComponent<CanvasGroup>();
        overlay.alpha = 0f;
        overlay.gameObject.AddComponent<Recalibrating>();
        return overlay;
    }

    [Fact]
    public void RecalibrationOverlayOnAndroidWhileThePhoneIsStill()
    {
        SceneCamera sceneCamera = Rig.Stand();
        CanvasGroup overlay = Recalibrating();
        // A still phone is expected to show no overlay at 0.6 s, but by 2.1 s a full,
        // raycast-blocking overlay with tracking locked; walking 90 steps is expected to clear all
        // three.
        Engine.Run(0.6f);
        Assert.Equal(0f, overlay.alpha);
        Engine.Run(1.5f);
        Assert.Equal((1f, true, true), (overlay.alpha, overlay.blocksRaycasts, sceneCamera.trackingLock));

        Rig.Walk(walk, 90);
        Assert.Equal((0f, false, false), (overlay.alpha, overlay.blocksRaycasts, sceneCamera.trackingLock));
    }

    [Fact]
    public void RecalibrationOverlayOnIOSFollowsTheTrackingState()
    {
        Application.platform = RuntimePlatform.IPhonePlayer;
        SceneCamera sceneCamera = Rig.Stand();
        CanvasGroup overlay = Recalibrating();
        Engine.Frame();
        // Each call sends count AR frame updates in the given tracking state, then runs 1.2 s so
        // the overlay can react.
        void Frames(ARTrackingState state, int count)
        {
            for (int i = 0; i < count; i++)
                UnityARSessionNativeInterface.SendFrameUpdated(new UnityARCamera { trackingState = state });
            Engine.Run(1.2f);
        }

        // 14 limited frames are expected to leave the overlay hidden, and a 15th should show it.
        // Then 14 normal frames followed by 20 not-available frames still leave it up, and one
        // more normal frame hides it.
        Frames(ARTrackingState.ARTrackingStateLimited, 14);
        Assert.Equal(0f, overlay.alpha);
        Frames(ARTrackingState.ARTrackingStateLimited, 1);
        Assert.Equal((1f, true), (overlay.alpha, sceneCamera.trackingLock));
        Frames(ARTrackingState.ARTrackingStateNormal, 14);
        Frames(ARTrackingState.ARTrackingStateNotAvailable, 20);
        Assert.Equal(1f, overlay.alpha);
        Frames(ARTrackingState.ARTrackingStateNormal, 1);
        Assert.Equal((0f, false), (overlay.alpha, sceneCamera.trackingLock));

        // Once the overlay is destroyed, 15 limited frames are expected no longer to lock
        // tracking.
        UnityEngine.Object.Destroy(overlay.gameObject);
        Engine.Frame();
        Frames(ARTrackingState.ARTrackingStateLimited, 15);
        Assert.False(sceneCamera.trackingLock);
    }

    [Fact]
    public void TutorialPlaysOnFirstLaunchThenLoadsCalibration()
    {
        // Console output is captured so the movie message can be counted, and it is restored
        // afterwards.
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        // Over two launches, TutorialPlayed is expected to read 0 at 3.9 s of the first launch and
        // 1 at the second. Each time, the scene should switch to Calibration by 4.1 s and the
        // tutorial object should be destroyed.
        for (int launch = 0; launch < 2; launch++)
        {
            TutorialPlay tutorial = Scenes.Make("Tutorial", Vector3.zero).AddComponent<TutorialPlay>();
            Engine.Run(3.9f);
            Assert.Equal(launch, new Savable("TutorialPlayed", 0).GetInt());
            Engine.Run(0.2f);
            Assert.Equal("Calibration", SceneManager.GetActiveScene().name);
            Assert.False(tutorial);
        }
        Console.SetOut(console);
        // The movie line is expected exactly once, so the second launch plays no movie.
        Assert.Equal("Playing movie LaserMazer_Tutorial_v001.mp4" + Environment.NewLine, output.ToString());
    }

    [Fact]
    public void PlatformDetectRendersTheARCameraBehindTheInterface()
    {
        // ARCore starts inactive with an ARCamera child. Because GameObject.Find returns only
        // objects active in the hierarchy, finding ARCamera later shows that PlatformDetect is
        // expected to activate it.
        GameObject arCore = Scenes.Make("ARCore", Vector3.zero, null, false);
        Scenes.Part<Camera>(arCore.transform, "ARCamera");
        PlatformDetect detect = Scenes.Make("PlatformDetect", Vector3.zero).AddComponent<PlatformDetect>();
        detect.ArCore = arCore;
        detect.CanvasBackground = Scenes.Make("Background", Vector3.zero).AddComponent<RawImage>();
        Engine.Frame();
        Assert.Same(detect, PlatformDetect.Instance);
        Camera arCamera = GameObject.Find("ARCamera").GetComponent<Camera>();

        detect.SetupVideoBackground();
        Engine.Run(0.1f);
        // No target texture is expected until an object named SceneCam exists; after that, the AR
        // camera should render into a 1080×1920 texture that the background image shows.
        Assert.Null(arCamera.targetTexture);
        Scenes.Make("SceneCam", Vector3.zero);
        Engine.Frame();
        Assert.Same(arCamera.targetTexture, detect.CanvasBackground.texture);
        Assert.Equal((1080, 1920), (arCamera.targetTexture.width, arCamera.targetTexture.height));
    }
}
