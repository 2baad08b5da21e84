/*
 * Builds, in code, the objects each scene needs whenever the engine reports that scene loaded.
 * These are the phone pose and ground, the camera rig with player colliders and canvases, and the
 * level pedestal with its chain of levels. The survival level also gets its floor, deadly tile and
 * timer. Small helpers (Make, Part, Box) create objects at world positions under optional parents.
 * The larger builders fill every field a script reads before turning its object on. Install must
 * run before any scene is opened, since the builders run only from its sceneLoaded handler.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the game's scenes as the engine would load them. An object whose
/// scripts need their fields in Awake is built inactive and activated once they are set.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Scene names the handler in Install matches on; Survival is also the sceneName of the
    /// pedestal's first level, so playing that level loads a scene BuildSurvival fills.
    /// </summary>
    public const string Menu = "3DMenu_v001";
    public const string Survival = "Survival_01";
    public const int PlayerLayer = 8;

    /// <summary>Builds the menu and the survival level whenever the game loads them.</summary>
    public static void Install()
    {
        // Each call adds another handler, so calling Install twice would build every scene twice;
        // a scene with any other name gets no objects.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == Menu) BuildMenu();
            if (scene.name == Survival) BuildSurvival();
        };
    }

    public static void Open(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
        // Loading completes at the end of a frame (Engine.Frame calls SceneManager.LoadPending
        // last), so one frame is run here to build the scene before Open returns.
        Engine.Frame();
    }

    public static GameObject Make(string name, Vector3 position, Transform parent = null, bool active = true)
    {
        var g = new GameObject(name);
        g.SetActive(active);
        g.transform.parent = parent;
        g.transform.position = position;
        return g;
    }

    /// <summary>
    /// The child takes the parent's position and, when no name is given, the component's type name,
    /// so the unnamed Text parts in Pedestal are all called Text.
    /// </summary>
    public static T Part<T>(Transform parent, string name = null) where T : Component, new()
        => Make(name ?? typeof(T).Name, parent.position, parent).AddComponent<T>();

    public static BoxCollider Box(string name, Vector3 center, Vector3 size, Transform parent = null)
    {
        BoxCollider box = Make(name, center, parent).AddComponent<BoxCollider>();
        box.size = size;
        return box;
    }

    /// <summary>The phone's pose in the AR session ("ARCamera") and the ground under it.</summary>
    public static Transform Device(Vector3 position)
    {
        Make("GroundOrigin", new Vector3(position.x, 0f, position.z));
        return Make("ARCamera", position).transform;
    }

    /// <summary>"SceneCam": camera, player colliders (head, middle, feet, camera) on their own layer,
    /// canvases, debug text, feet orientation and the GameManager prefab.</summary>
    public static SceneCamera CameraRig(Vector3 position)
    {
        // Built inactive and switched on only at the end, so every field of SceneCamera is set
        // before its Awake runs.
        GameObject rig = Make("SceneCam", position, null, false);
        rig.AddComponent<Camera>();
        SceneCamera sceneCamera = rig.AddComponent<SceneCamera>();
        sceneCamera.colliders = new Collider[4];
        // Four sphere colliders of radius 0.15, all at the rig's position, each tagged Player and
        // put on the player layer, fill the array in order.
        for (int i = 0; i < 4; i++)
        {
            SphereCollider collider = Part<SphereCollider>(rig.transform, "PlayerCollider" + i);
            collider.radius = 0.15f;
            collider.gameObject.tag = "Player";
            collider.gameObject.layer = PlayerLayer;
            sceneCamera.colliders[i] = collider;
        }
        // ~(1 << 8) sets every bit except bit 8, so the mask takes in all layers but the one
        // holding the player's own colliders.
        sceneCamera.collisionLayers = ~(1 << PlayerLayer);
        sceneCamera.masterCanvas = Part<CanvasGroup>(rig.transform, "MasterCanvas");
        sceneCamera.dontRun = Part<CanvasGroup>(rig.transform, "DontRun");
        sceneCamera.dontRun.alpha = 0f;
        sceneCamera.debugText = Part<Text>(rig.transform, "DebugText");
        sceneCamera.feetOrientation = Make("FeetOrientation", position, rig.transform);
        sceneCamera.landingAudio = new AudioClip { name = "landing" };
        // The GameManager object is left inactive here and only handed to SceneCamera; nothing in
        // this method turns it on.
        GameObject manager = Make("GameManager", Vector3.zero, null, false);
        manager.AddComponent<GameManager>();
        sceneCamera.gameManager = manager;
        rig.SetActive(true);
        return sceneCamera;
    }

    public static LevelInfo Level(string sceneName, string displayName, float easyTime = 0f, float mediumTime = 0f, float hardTime = 0f)
    {
        LevelInfo level = Make(displayName, Vector3.zero).AddComponent<LevelInfo>();
        level.sceneName = sceneName;
        level.displayName = displayName;
        level.easyTime = easyTime;
        level.mediumTime = mediumTime;
        level.hardTime = hardTime;
        level.levelPreview = Make(displayName + " preview", Vector3.zero, null, false);
        return level;
    }

    public static LevelSelectPedastal Pedestal(LevelInfo firstLevel, int startingPoint, Vector3 position)
    {
        GameObject g = Make("Pedestal", position, null, false);
        LevelSelectPedastal pedestal = g.AddComponent<LevelSelectPedastal>();
        pedestal.firstLevel = firstLevel;
        pedestal.startingPoint = startingPoint;
        pedestal.anim = g.AddComponent<Animator>();
        pedestal.nextTrigger = "Next";
        pedestal.previousTrigger = "Previous";
        pedestal.canvasOffset = Make("CanvasOffset", position, g.transform).transform;
        Transform canvas = pedestal.canvasOffset;
        pedestal.nextLevelButton = Part<CanvasGroup>(canvas, "Next");
        pedestal.previousLevelButton = Part<CanvasGroup>(canvas, "Previous");
        pedestal.playLevelButton = Part<CanvasGroup>(canvas, "Play");
        pedestal.unlockCanvas = Part<CanvasGroup>(canvas, "Unlock");
        pedestal.infoCanvas = Part<CanvasGroup>(canvas, "Info");
        pedestal.playLevelText = Part<Text>(canvas);
        pedestal.unlockText = Part<Text>(canvas);
        pedestal.longestTimeText = Part<Text>(canvas);
        pedestal.star3Text = Part<Text>(canvas);
        pedestal.easyTimeText = Part<Text>(canvas);
        pedestal.mediumTimeText = Part<Text>(canvas);
        pedestal.hardTimeText = Part<Text>(canvas);
        pedestal.levelCompleteStar = Part<Image>(canvas);
        pedestal.dronesCaughtStar = Part<Image>(canvas);
        pedestal.shortWalkStar = Part<Image>(canvas);
        pedestal.easyTimeStar = Part<Image>(canvas);
        pedestal.mediumTimeStar = Part<Image>(canvas);
        pedestal.hardTimeStar = Part<Image>(canvas);
        pedestal.starFilled = new Sprite { name = "star filled" };
        pedestal.starOutline = new Sprite { name = "star outline" };
        g.SetActive(true);
        return pedestal;
    }

    /// <summary>"3DMenu_v001": the player, the HUD, two starting points and a pedestal with a
    /// survival level, a level that needs a star and a display-only level.</summary>
    public static void BuildMenu()
    {
        // The device starts at z = 0 while the rig starts at z = -3, the same place as Start 0.
        Device(new Vector3(0f, 1.5f, 0f));
        // A 40 m by 40 m slab 1 m thick centred at y = -0.5, so its top is at y = 0, the ground
        // height.
        Box("Floor", new Vector3(0f, -0.5f, 0f), new Vector3(40f, 1f, 40f));
        CameraRig(new Vector3(0f, 1.5f, -3f));
        Part<EventSystem>(Make("EventSystem", Vector3.zero).transform);

        GameObject hudObject = Make("HUD", Vector3.zero, null, false);
        LaserMazerHUD hud = hudObject.AddComponent<LaserMazerHUD>();
        hud.starCanvas = Part<CanvasGroup>(hudObject.transform);
        hud.starCanvas.alpha = 0f;
        hud.starText = Part<Text>(hudObject.transform);
        hud.starImage = Part<Image>(hudObject.transform);
        hud.starFilled = new Sprite { name = "star filled" };
        hud.starOutline = new Sprite { name = "star outline" };
        hudObject.SetActive(true);

        GameObject points = Make("StartingPoints", Vector3.zero, null, false);
        points.AddComponent<MenuStartingPoints>().startingPoints = new[]
        {
            Make("Start 0", new Vector3(0f, 1.5f, -3f)),
            Make("Start 1", new Vector3(10f, 1.5f, -3f))
        };
        points.GetComponent<MenuStartingPoints>().startingPoints[1].transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        points.SetActive(true);

        // The chain the pedestal walks: Survival, with times of 3, 6 and 9 s, leads to Spiral,
        // which needs one star. Spiral leads to a display-only level shown without a number. The
        // last level has no nextLevel.
        LevelInfo survival = Level(Survival, "Survival", 3f, 6f, 9f);
        LevelInfo locked = Level("Maze_02", "Spiral");
        locked.starsToUnlock = 1;
        LevelInfo display = Level("Maze_03", "Coming soon");
        display.displayOnly = true;
        display.displayLevelNumber = false;
        survival.nextLevel = locked;
        locked.nextLevel = display;
        Pedestal(survival, 0, new Vector3(0f, 1f, 0f));
    }

    /// <summary>"Survival_01": a floor with a deadly tile 3 m ahead of the player, the timer and the
    /// end screen.</summary>
    public static void BuildSurvival()
    {
        Device(new Vector3(0f, 1.5f, 0f));
        // The two boxes leave a 1 m gap: the first spans z = -5 to 2.5 and the second z = 3.5 to
        // 10. The tile below fills 2.5 to 3.5, with the same top at y = 0.
        Box("Floor", new Vector3(0f, -0.5f, -1.25f), new Vector3(10f, 1f, 7.5f));
        Box("Floor", new Vector3(0f, -0.5f, 6.75f), new Vector3(10f, 1f, 6.5f));
        SceneCamera sceneCamera = CameraRig(new Vector3(0f, 1.5f, 0f));

        GameObject tileObject = Make("Tile", new Vector3(0f, -0.5f, 3f));
        Tile tile = tileObject.AddComponent<Tile>();
        // The tile's collider and renderer sit on a 1 m child box at the tile's position, which
        // carries its own material named tile.
        tile.geo = Box("TileGeo", tileObject.transform.position, new Vector3(1f, 1f, 1f), tileObject.transform).gameObject;
        tile.geo.AddComponent<Renderer>().material = new Material { name = "tile" };
        tile.steppedMaterial = new Material { name = "tile stepped" };
        tile.killOnStep = true;
        Make("TileStepper", Vector3.zero).AddComponent<TileStepper>();

        GameObject modeObject = Make("SurvivalMode", Vector3.zero, null, false);
        SurvivalMode mode = modeObject.AddComponent<SurvivalMode>();
        // The timer texts hang on the rig's master canvas, while the end screen hangs under the
        // mode object and starts hidden at alpha 0. The mode object is turned on last so
        // SurvivalMode finds all of them set.
        Transform canvas = sceneCamera.masterCanvas.transform;
        mode.timerTextLeft = Part<Text>(canvas, "TimerLeft");
        mode.timerTextRight = Part<Text>(canvas, "TimerRight");
        mode.endScreen = Part<CanvasGroup>(modeObject.transform, "EndScreen");
        mode.endScreen.alpha = 0f;
        mode.endTimeText = Part<Text>(mode.endScreen.transform, "EndTime");
        mode.recordTimeText = Part<Text>(mode.endScreen.transform, "Record");
        modeObject.SetActive(true);
    }
}
