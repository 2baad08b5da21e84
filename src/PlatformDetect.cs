/*
 * Sets itself as the shared instance on Start and spawns the ArCore prefab. SetupVideoBackground
 * then waits frame by frame until an object named SceneCam exists, and sends the ARCamera object's
 * camera output into a new render texture that CanvasBackground displays.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlatformDetect : MonoBehaviour
{
    public Platforms EditorPlatform;

    public enum Platforms
    {
        iOS = 0,
        Android = 1
    }

    public static PlatformDetect Instance { get; private set; }

    //Android Reference
    public GameObject ArCore;
    //iOS Reference
    public GameObject ArKit;

    public RawImage CanvasBackground;

    public UnityEngine.Events.UnityEvent ArDetectEvent=new UnityEngine.Events.UnityEvent();

    public void Start()
    {
        Instance = this;
        UnityEngine.Object.Instantiate(ArCore);
    }

    public void SetupVideoBackground()
    {
        StartCoroutine(SetupVideoBackgroundCoro());
    }
    
    
    IEnumerator SetupVideoBackgroundCoro()
    {

        while (!GameObject.Find("SceneCam"))
        {
            yield return null;
        }

        // Screen-sized with a 24-bit depth buffer, so the background image matches the display
        // resolution at the moment the coroutine resumes.
        RenderTexture renderTexture=new RenderTexture(Screen.width,Screen.height, 24);
        GameObject.Find("ARCamera").GetComponent<Camera>().targetTexture = renderTexture;
        
        CanvasBackground.texture = renderTexture;

    }
}
