using UnityEngine;

/// <summary>The player standing on a floor, and the phone that the host walks.</summary>
public static class Rig
{
    public static Transform device;

    public static SceneCamera Stand(float yaw = 0f)
    {
        device = Scenes.Device(new Vector3(0f, 1.5f, 0f));
        Scenes.Box("Floor", new Vector3(0f, -0.5f, 0f), new Vector3(20f, 1f, 20f));
        SceneCamera sceneCamera = Scenes.CameraRig(new Vector3(0f, 1.5f, 0f));
        sceneCamera.transform.rotation = Quaternion.Euler(0f, yaw, 0f);
        Engine.Run(1.5f);
        return sceneCamera;
    }

    /// <summary>Moves the phone by step every frame.</summary>
    public static void Walk(Vector3 step, int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            device.position += step;
            Engine.Frame();
        }
    }
}
