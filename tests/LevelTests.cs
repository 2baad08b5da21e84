/*
 * These xUnit tests cover the level scripts: lasers, pulse and rotate timers, spawners, a drone,
 * flickering lights, tiles, triggers, taps, moving and rotating platforms, waypoints and saved
 * values. Each one is built from stub objects and driven by Engine.Run, Engine.Frame and Rig.Walk.
 * Most scripts are made through Build, which fills their fields before Awake. Many tests end with
 * Respawn to check what a script restores when the player comes back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Counts the copies that a spawner makes of its prefab.</summary>
public class Spawned : MonoBehaviour
{
    /// <summary>
    /// This static list is kept across tests, so the spawner test clears it before it counts
    /// copies.
    /// </summary>
    public static List<Spawned> all = new List<Spawned>();

    void Awake() => all.Add(this);
}

public class LevelTests
{
    static readonly Vector3 walk = new Vector3(0f, 0f, 1f / 60f);

    public LevelTests() => Engine.Reset();

    /// <summary>
    /// The object is created inactive so that AddComponent defers Awake. The set callback fills the
    /// script's fields, and SetActive(true) then runs Awake with those fields in place; built on an
    /// active object, Awake would see only defaults.
    /// </summary>
    static T Build<T>(string name, Vector3 position, System.Action<T> set) where T : MonoBehaviour, new()
    {
        GameObject g = Scenes.Make(name, position, null, false);
        T script = g.AddComponent<T>();
        set(script);
        g.SetActive(true);
        return script;
    }

    /// <summary>
    /// A laser built off is expected to start with its object inactive, and one built on to start
    /// active.
    /// </summary>
    static SwitchableObject Laser(bool on) => Build<SwitchableObject>("Laser", Vector3.zero, l => l.switchedOn = on);

    /// <summary>
    /// This kills the player and then runs the 0.6 s a respawn takes, so RespawnPlayer listeners
    /// have already fired when it returns.
    /// </summary>
    static void Respawn()
    {
        SceneCamera.instance.KillPlayer();
        Engine.Run(0.6f);
    }

    [Fact]
    public void SurvivalRunKeepsTheRecord()
    {
        // After the survival scene opens, 2.8 s is expected to show the timer split into whole
        // seconds, "2", and a fraction, ".80".
        Scenes.Install();
        Scenes.Open(Scenes.Survival);
        SurvivalMode mode = GameObject.Find("SurvivalMode").GetComponent<SurvivalMode>();
        Engine.Run(2.8f);
        Assert.Equal(("2", ".80"), (mode.timerTextLeft.text, mode.timerTextRight.text));

        // The scene's own ARCamera becomes the device that Rig.Walk moves, and steps continue for
        // up to 300 frames or until the player dies.
        Rig.device = GameObject.Find("ARCamera").transform;
        for (int i = 0; i < 300 && !SceneCamera.instance.dead; i++)
            Rig.Walk(walk, 1);
        Assert.True(SceneCamera.instance.dead);
        // The end screen is expected half faded 0.5 s after the death and, after 2.5 s, fully
        // shown and interactable with the main canvas hidden. A first run sets a record, saved
        // under the scene name plus _bestTime and shown to two decimals.
        Engine.Run(0.5f);
        Assert.InRange(mode.endScreen.alpha, 0.3f, 0.7f);
        Engine.Run(2f);
        Assert.Equal((1f, 0f, true), (mode.endScreen.alpha, SceneCamera.instance.masterCanvas.alpha, mode.endScreen.interactable));
        Assert.Equal("New Record!", mode.recordTimeText.text);
        float record = new Savable(Scenes.Survival + "_bestTime", 0f).GetFloat();
        Assert.Equal(mode.endTimeText.text, record.ToString("0.00"));
        Assert.True(SceneCamera.instance.dead);

        // Replay is expected to hide the end screen and restart the timer at "0"; a second run
        // that dies after 1.5 s should leave the saved record unchanged and display it.
        mode.Replay();
        Engine.Run(1.5f);
        Assert.Equal((0f, 1f, "0"), (mode.endScreen.alpha, SceneCamera.instance.masterCanvas.alpha, mode.timerTextLeft.text));
        SceneCamera.instance.KillPlayer();
        Engine.Run(1.5f);
        Assert.Equal("Record: " + record.ToString("0.00"), mode.recordTimeText.text);
        Assert.Equal(record, new Savable(Scenes.Survival + "_bestTime", 0f).GetFloat());

        // MainMenu is expected to load the Menu scene within 1.5 s.
        mode.MainMenu();
        Engine.Run(1.5f);
        Assert.Equal(Scenes.Menu, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PulsesSwitchLasersAndTurnTimers()
    {
        SceneCamera sceneCamera = Rig.Stand();
        SwitchableObject[] lasers = { Laser(false), Laser(true) };
        PulseSwitcher pulse = Build<PulseSwitcher>("Pulse", Vector3.zero, p => p.lasers = lasers);
        // This second switcher, with speedChange 1 and offset 0.5, drives one laser that starts
        // off.
        PulseSwitcher faster = Build<PulseSwitcher>("Faster", Vector3.zero, p => { p.lasers = new Switchable[] { Laser(false) }; p.speedChange = 1f; p.offset = 0.5f; });
        RotateTimer rotate = Build<RotateTimer>("Rotate", Vector3.zero, r => r.pulseSwitcher = pulse);
        Build<ResetTimer>("Reset", new Vector3(0f, 1f, 2f), r => r.pulseSwitchers = new[] { pulse }).gameObject.AddComponent<BoxCollider>().isTrigger = true;

        // At 1.5 s the first laser is expected on, the second active, the faster switcher's laser
        // inactive and the rotate timer at 90 degrees. At 4.5 s both of the first switcher's
        // lasers should be off, and at 6.5 s the first should be on again.
        Engine.Run(1.5f);
        Assert.True(lasers[0].switchedOn && lasers[1].gameObject.activeSelf);
        Assert.False(faster.lasers[0].gameObject.activeSelf);
        Assert.Equal(90f, rotate.transform.localEulerAngles.y, 0);
        Engine.Run(3f);
        Assert.False(lasers[0].switchedOn || lasers[1].gameObject.activeSelf);
        Engine.Run(2f);
        Assert.True(lasers[0].switchedOn);

        float angle = -1f, offsetTimer = -1f;
        // At the moment of respawn, the listener records the rotate angle and the faster
        // switcher's timer, expected to be 0 and its 0.5 offset.
        sceneCamera.RespawnPlayerEvent.AddListener(() => (angle, offsetTimer) = (rotate.transform.localEulerAngles.y, faster.timer));
        Respawn();
        Assert.Equal((0f, 0.5f), (angle, offsetTimer));

        Engine.Run(2f);
        // 110 steps, about 1.83 m, walk into the reset trigger centred at z 2, which is expected
        // to restart the pulse timer so it reads under 0.5 s.
        Rig.Walk(walk, 110);
        Assert.InRange(pulse.timer, 0f, 0.5f);
    }

    [Fact]
    public void SpawnerCopiesReusesAndClears()
    {
        Rig.Stand();
        // The prefab stays inactive, so its own Spawned never wakes; copies are activated by
        // Instantiate and add themselves to the list.
        GameObject prefab = Scenes.Make("Spawned", Vector3.zero, null, false);
        prefab.AddComponent<Spawned>();
        Spawned.all.Clear();
        Transform parent = Scenes.Make("Scaled", Vector3.zero).transform;
        // The spawner sits under a parent scaled by 2, and its position and yaw are then set in
        // world space.
        GameObject spawner = Scenes.Make("Spawner", Vector3.zero, parent, false);
        parent.localScale = new Vector3(2f, 2f, 2f);
        spawner.transform.position = new Vector3(1f, 2f, 3f);
        spawner.transform.rotation = Quaternion.Euler(0f, 45f, 0f);
        SpawnPrefab spawn = spawner.AddComponent<SpawnPrefab>();
        (spawn.prefabToSpawn, spawn.ratePerSecond, spawn.limit, spawn.deleteObjectsOnRespawn) = (prefab, 2f, 3, true);
        spawner.SetActive(true);

        // At 2 per second, 1.1 s is expected to give two copies. The first should sit at the
        // spawner's world position and 45 degree yaw, with a local scale of 2 taken from the
        // scaled parent.
        Engine.Run(1.1f);
        Assert.Equal(2, Spawned.all.Count);
        Transform first = Spawned.all[0].transform;
        Assert.Equal((new Vector3(1f, 2f, 3f), 45f, new Vector3(2f, 2f, 2f)), (first.position, first.eulerAngles.y, first.localScale));

        // The first copy is moved away. By 2.1 s the count is expected to stop at the limit of 3,
        // with that first copy back at the spawner, so spawns past the limit reuse existing
        // copies.
        first.position = Vector3.zero;
        Engine.Run(1f);
        Assert.Equal(3, Spawned.all.Count);
        Assert.Equal(new Vector3(1f, 2f, 3f), first.position);

        // With deleteObjectsOnRespawn set, every copy is expected to be destroyed, and destroyed
        // objects test false.
        Respawn();
        Assert.True(Spawned.all.TrueForAll(s => !s));
    }

    [Fact]
    public void DroneFliesNearItsStartAndAvoidsWalls()
    {
        GameManager manager = Scenes.Make("GameManager", Vector3.zero).AddComponent<GameManager>();
        // The wall's near face is at 1.1 - 0.1 = 1.0. The drone starts at (0, 2, 0) with
        // maxDistance 2, and in each of 600 frames it is expected to stay below x 0.85 and within
        // 2.5 of its start.
        Scenes.Box("Wall", new Vector3(1.1f, 2f, 0f), new Vector3(0.2f, 10f, 10f));
        RandomFlyingMovement drone = Build<RandomFlyingMovement>("Drone", new Vector3(0f, 2f, 0f), d =>
            (d.maxDistance, d.speed, d.turnRate, d.movingAudio) = (2f, 1f, 10f, new AudioClip()));
        Engine.Frame();
        float facing = 0f;
        for (int i = 0; i < 600; i++)
        {
            Vector3 before = drone.transform.position;
            Engine.Frame();
            Vector3 moved = drone.transform.position - before;
            facing += Vector3.Dot(moved.normalized, drone.transform.forward) / 600f;
            Assert.True(drone.transform.position.x < 0.85f);
            Assert.InRange((drone.transform.position - new Vector3(0f, 2f, 0f)).magnitude, 0f, 2.5f);
            // The moving audio's pitch is expected to equal the speed, that is, the distance moved
            // in the frame times 60.
            Assert.Equal(moved.magnitude * 60f, drone.GetComponent<AudioSource>().pitch, 2);
        }
        // A mean dot product of movement with forward above 0.5 means the drone mostly flies the
        // way it faces.
        Assert.True(facing > 0.5f);
        // A fadeCounter of 1 is expected to mute the drone's audio within a frame.
        manager.fadeCounter = 1f;
        Engine.Frame();
        Assert.Equal(0f, drone.GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void LightFlickersAroundItsIntensity()
    {
        GameObject lamp = Scenes.Make("Lamp", Vector3.zero);
        lamp.AddComponent<Light>().intensity = 2f;
        lamp.AddComponent<LightFlicker>().flickerAmount = 0.5f;
        // In every frame the intensity is expected to stay within 2 ± 0.5, and more than 20 of the
        // 30 frames should give distinct values.
        var seen = new HashSet<float>();
        for (int i = 0; i < 30; i++)
        {
            Engine.Frame();
            Assert.InRange(lamp.GetComponent<Light>().intensity, 1.5f, 2.5f);
            seen.Add(lamp.GetComponent<Light>().intensity);
        }
        Assert.True(seen.Count > 20);
    }

    static Tile MakeTile(float z, bool kills)
    {
        // The tile sits at y -0.49 with a 2×1×1 box parented to it, so the box top is at 0.01;
        // each tile covers half a metre either side of its z.
        Tile tile = Build<Tile>("Tile", new Vector3(0f, -0.49f, z), t =>
        {
            t.geo = Scenes.Box("TileGeo", t.transform.position, new Vector3(2f, 1f, 1f), t.transform).gameObject;
            t.geo.AddComponent<Renderer>().material = new Material();
            (t.steppedMaterial, t.footstep, t.killOnStep) = (new Material(), new AudioClip(), kills);
        });
        return tile;
    }

    [Fact]
    public void TilesSwapMaterialPlayFootstepsAndKill()
    {
        SceneCamera sceneCamera = Rig.Stand();
        Tile safe = MakeTile(1.5f, false), deadly = MakeTile(3.5f, true);
        Material plain = safe.geo.GetComponent<Renderer>().material;
        Scenes.Make("Stepper", Vector3.zero).AddComponent<TileStepper>();
        Engine.Frame();

        // 75 steps reach z 1.25 on the safe tile, which is expected to swap its material and play
        // its footstep on the feet collider's second AudioSource. 60 more steps, to z 2.25, leave
        // the tile and restore its material, and 60 more, to z 3.25, reach the deadly tile.
        Rig.Walk(walk, 75);
        Assert.Same(safe.steppedMaterial, safe.geo.GetComponent<Renderer>().material);
        AudioSource footsteps = sceneCamera.feetCollider.GetComponents<AudioSource>()[1];
        Assert.Equal((safe.footstep, true), (footsteps.clip, footsteps.isPlaying));
        Rig.Walk(walk, 60);
        Assert.Same(plain, safe.geo.GetComponent<Renderer>().material);
        Assert.False(sceneCamera.dead);
        Rig.Walk(walk, 60);
        Assert.True(sceneCamera.dead);
        Assert.Same(deadly.steppedMaterial, deadly.geo.GetComponent<Renderer>().material);
        // After the 0.6 s respawn, the deadly tile is expected to drop its stepped material.
        Engine.Run(0.6f);
        Assert.NotSame(deadly.steppedMaterial, deadly.geo.GetComponent<Renderer>().material);
    }

    [Fact]
    public void PlayerTriggerSwitchesObjectsForTheLivingPlayerOnly()
    {
        SceneCamera sceneCamera = Rig.Stand();
        sceneCamera.autoRespawn = false;
        // The door starts inactive and the wall active, so the switching shows in their activeSelf
        // values.
        GameObject door = Scenes.Make("Door", Vector3.zero, null, false), wall = Scenes.Make("Wall", Vector3.zero);
        PlayerTrigger trigger = Build<PlayerTrigger>("Trigger", new Vector3(0f, 1f, 2f), t => (t.enableOnTrigger, t.disableOnTrigger) = (new[] { door }, new[] { wall }));
        trigger.gameObject.AddComponent<BoxCollider>().isTrigger = true;

        // A ball collider placed inside the trigger is expected not to switch anything, and
        // neither is the dead player walking 2 m through it. After a respawn and 1.5 s, the same
        // walk should enable the door and disable the wall.
        Scenes.Make("Ball", new Vector3(0f, 1f, 2f)).AddComponent<SphereCollider>();
        Engine.Run(0.1f);
        sceneCamera.KillPlayer();
        Rig.Walk(walk, 120);
        Assert.Equal((false, true), (door.activeSelf, wall.activeSelf));

        sceneCamera.RespawnPlayer();
        Engine.Run(1.5f);
        Rig.Walk(walk, 120);
        Assert.Equal((true, false), (door.activeSelf, wall.activeSelf));
    }

    [Fact]
    public void TapHoldsASwitchWithinReach()
    {
        Scenes.Make("EventSystem", Vector3.zero).AddComponent<EventSystem>();
        GameObject eye = Scenes.Make("Eye", Vector3.zero);
        eye.AddComponent<Camera>();
        eye.AddComponent<RaycastInteraction>().raycastOnTap = ~0;
        SwitchableObject[] lights = { Laser(false), Laser(false) };
        InteractableSwitch near = Scenes.Box("Near", new Vector3(0f, 0f, 1.5f), Vector3.one).gameObject.AddComponent<InteractableSwitch>();
        near.switchables = lights;
        SwitchableObject farLight = Laser(false);
        InteractableSwitch far = Scenes.Box("Far", new Vector3(0f, 0f, -5f), Vector3.one).gameObject.AddComponent<InteractableSwitch>();
        far.switchables = new Switchable[] { farLight };

        // Holding the mouse at (540, 960) is expected to hit the near box 1.5 m ahead and hold
        // both its lights on. Moving the pointer to (0, 0) releases them, moving back holds them
        // again, and lifting the button releases them.
        Input.mousePosition = new Vector3(540f, 960f, 0f);
        Input.SetMouseButton(0, true);
        Engine.Run(0.2f);
        Assert.True(lights[0].switchedOn && lights[1].switchedOn);
        Input.mousePosition = Vector3.zero;
        Engine.Frame();
        Assert.False(lights[0].switchedOn || lights[1].switchedOn);
        Input.mousePosition = new Vector3(540f, 960f, 0f);
        Engine.Frame();
        Assert.True(lights[0].switchedOn);
        Input.SetMouseButton(0, false);
        Engine.Frame();
        Assert.False(lights[0].switchedOn || lights[1].switchedOn);

        // Turned to face the far switch 5 m behind, the same press is expected not to reach it.
        eye.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
        Input.SetMouseButton(0, true);
        Engine.Frame();
        Assert.False(farLight.switchedOn);
    }

    [Fact]
    public void RiderIsCarriedAndTurnedByAPlatform()
    {
        SceneCamera sceneCamera = Rig.Stand();
        sceneCamera.gameObject.AddComponent<RideOnMovingObject>().isSceneCamera = true;
        BoxCollider platform = Scenes.Box("Platform", new Vector3(0.5f, -0.45f, 0.25f), new Vector3(3f, 1f, 3f));
        platform.gameObject.AddComponent<RotatingObject>().rotationVelocity = new Vector3(0f, 90f, 0f);
        // After 2 s the rider's yaw is expected to match the platform's within 3%. Its horizontal
        // offset from the platform centre should equal (-0.5, 0, 0) turned by that yaw, within
        // 0.05 summed over x and z.
        Engine.Run(2f);

        float yaw = sceneCamera.transform.eulerAngles.y;
        Assert.Equal(platform.transform.eulerAngles.y, yaw, 0.03f * yaw);
        Vector3 offset = sceneCamera.transform.position - platform.transform.position;
        Vector3 carried = Quaternion.Euler(0f, yaw, 0f) * new Vector3(-0.5f, 0f, 0f);
        Assert.Equal((carried.x, carried.z), (offset.x, offset.z), (a, b) => Mathf.Abs(a.Item1 - b.Item1) + Mathf.Abs(a.Item2 - b.Item2) < 0.05f);
    }

    [Fact]
    public void RotatingObjectSpeedsUpAndEasesInAfterRespawn()
    {
        SceneCamera sceneCamera = Rig.Stand();
        // Starting at 10 degrees per second with a speedChange of 2, 3 s is expected to give a yaw
        // of 33.67 to the nearest degree.
        RotatingObject rotating = Build<RotatingObject>("Rotating", Vector3.zero, r => (r.rotationVelocity, r.speedChange) = (new Vector3(0f, 10f, 0f), new Vector3(0f, 2f, 0f)));
        Engine.Run(3f);
        Assert.Equal(5.67f + 28f, rotating.transform.eulerAngles.y, 0);

        float atRespawn = 0f;
        // After a respawn, 0.9 s is expected to add only 5 to 8 degrees, less than the 9 that 10
        // degrees per second would give.
        sceneCamera.RespawnPlayerEvent.AddListener(() => atRespawn = rotating.transform.eulerAngles.y);
        Respawn();
        Engine.Run(0.9f);
        Assert.InRange(rotating.transform.eulerAngles.y - atRespawn, 5f, 8f);
    }

    /// <summary>
    /// This places a waypoint on the ground plane with the given transition time, defaulting to 1
    /// s.
    /// </summary>
    static Waypoint Point(float x, float z, float time = 1f)
    {
        Waypoint point = Scenes.Make("Point", new Vector3(x, 0f, z)).AddComponent<Waypoint>();
        point.transitionTime = time;
        return point;
    }

    [Fact]
    public void WaypointMoverLoopsAndStopsWhereTold()
    {
        Rig.Stand();
        Waypoint[] points = { Point(0f, 0f), Point(2f, 0f), Point(2f, 2f) };
        WaypointMover mover = Build<WaypointMover>("Mover", Vector3.zero, m => m.waypoints = points);
        // With 1 s legs, the mover is expected at (2, 0, 1) after 2 s, midway between the second
        // and third points. One second later it should be at (1, 0, 1), midway on the leg back to
        // the first point, which shows the path loops.
        Engine.Run(2f);
        Assert.InRange(Vector3.Distance(new Vector3(2f, 0f, 1f), mover.transform.position), 0f, 0.1f);
        Engine.Run(1f);
        Assert.InRange(Vector3.Distance(new Vector3(1f, 0f, 1f), mover.transform.position), 0f, 0.1f);

        // With the second point set to switch off and a start percentage of 0.5, a respawn is
        // expected to put the mover at x 1 to 1.5. Three seconds later it should stop exactly at
        // the second point, (2, 0, 0).
        points[1].switchOffWhenReached = true;
        mover.startPercentage = 0.5f;
        Respawn();
        Assert.InRange(mover.transform.position.x, 1f, 1.5f);
        Engine.Run(3f);
        Assert.Equal(new Vector3(2f, 0f, 0f), mover.transform.position);
    }

    [Fact]
    public void SwitchedWaypointFollowsTheSwitch()
    {
        Rig.Stand();
        WaypointSwitched door = Build<WaypointSwitched>("Door", Vector3.zero, d => (d.offWaypoint, d.onWaypoint, d.switchedOn) = (Point(0f, 5f), Point(2f, 5f), false));
        // While off, the door is expected at (0, 0, 5). Switched on, it should be halfway, at x 1,
        // after 0.5 s and arrive by 1.1 s; switched off, it should return within 1.1 s.
        Engine.Frame();
        Assert.Equal(new Vector3(0f, 0f, 5f), door.transform.position);
        door.SwitchOn();
        Engine.Run(0.5f);
        Assert.Equal(1f, door.transform.position.x, 1);
        Engine.Run(0.6f);
        Assert.Equal(new Vector3(2f, 0f, 5f), door.transform.position);
        door.SwitchOff();
        Engine.Run(1.1f);
        Assert.Equal(new Vector3(0f, 0f, 5f), door.transform.position);

        // Switched on with a 10 s transition, a respawn is expected to place the door at the on
        // point at once rather than mid-transition.
        door.onWaypoint.transitionTime = 10f;
        door.SwitchOn();
        Respawn();
        Assert.Equal(new Vector3(2f, 0f, 5f), door.transform.position);
    }

    [Fact]
    public void SwitchablePropsStartInTheirStateAndSwitch()
    {
        Material on = new Material(), off = new Material();
        SwitchableMaterial prop = Build<SwitchableMaterial>("Prop", Vector3.zero, m =>
        {
            // The Renderer is added inside the set callback so that it exists before Awake applies
            // the starting material.
            m.gameObject.AddComponent<Renderer>();
            (m.onMat, m.offMat, m.switchedOn) = (on, off, true);
        });
        // Because switchedOn is true when the prop is built, it is expected to show onMat before
        // any switch call.
        Assert.Same(on, prop.GetComponent<Renderer>().material);
        prop.SwitchOff();
        Assert.Same(off, prop.GetComponent<Renderer>().material);

        SwitchableObject laser = Laser(false);
        Assert.False(laser.gameObject.activeSelf);
        laser.SwitchOn();
        Assert.True(laser.gameObject.activeSelf);
    }

    [Fact]
    public void SavedValuesAreSharedAndSwitchObjects()
    {
        // A Savable is stored in PlayerPrefs under a fixed prefix followed by its name, and its
        // default of 3 is expected to be written at once. A second Savable of the same name is
        // expected to read the stored 3, not its own 9, and a write through one should be seen by
        // the other.
        var lives = new Savable("Lives", 3);
        Assert.Equal(3, PlayerPrefs.GetInt("Please Enter Player Name 2Lives"));
        var again = new Savable("Lives", 9);
        Assert.Equal(3, again.GetInt());
        lives.SetInt(5);
        Assert.Equal(5, again.GetInt());

        GameObject yes = Scenes.Make("Yes", Vector3.zero), no = Scenes.Make("No", Vector3.zero, null, false);
        // Mode holds no 1 yet, so the switcher is expected to start with the enableIfFalse object
        // active and the enableIfTrue one inactive; after 1 is saved, ForceUpdate should swap
        // them.
        SavableSwitcher switcher = Build<SavableSwitcher>("Switcher", Vector3.zero, s =>
            (s.variableName, s.compareToInt, s.enableIfTrue, s.enableIfFalse) = ("Mode", 1, new[] { yes }, new[] { no }));
        Assert.Equal((false, true), (yes.activeSelf, no.activeSelf));
        new Savable("Mode", 0).SetInt(1);
        switcher.ForceUpdate();
        Assert.Equal((true, false), (yes.activeSelf, no.activeSelf));
    }
}
