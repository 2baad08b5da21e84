/*
 * Fades a CanvasGroup in or out as a recalibration screen, depending on how long tracking has
 * looked bad, and sets SceneCamera.instance.trackingLock to match once a fade completes. On iPhone
 * the score comes from ARKit frame events; on Android and the desktop editors a looping coroutine
 * scores whether the camera driver has stopped moving. Both paths share _untrackedFrames and fade
 * only at its bounds, while _isCoro makes one fade wait for another to finish.
 */
using UnityEngine.XR.iOS;

using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// This script shows/hides the recalibrating screen for iOS by listening
/// to the ARFrameUpdate event.
/// </summary>
public class Recalibrating : MonoBehaviour
{
    private CanvasGroup _canvasGroup;

    /// <summary>
    /// Kept within 0 to BadFrameCount; the screen shows only at the top and hides only at zero, so
    /// values in between keep the current state.
    /// </summary>
    private int _untrackedFrames;
    private const int BadFrameCount = 15;

    private bool _isCoro;

    private Vector3 _prevPosition;

    private void Start()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            UnityARSessionNativeInterface.ARFrameUpdatedEvent += UpdateArkitTrackingState;
        }
        else if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.OSXEditor
                                                                  || Application.platform == RuntimePlatform.WindowsEditor)
        {
            StartCoroutine(ArCoreStatus());
        }

        _canvasGroup = GetComponent<CanvasGroup>();
    }

    private void OnDestroy()
    {
        UnityARSessionNativeInterface.ARFrameUpdatedEvent -= UpdateArkitTrackingState;
    }

    private IEnumerator ArCoreStatus()
    {
        while (true)
        {
            while (!SceneCamera.instance)
            {
                yield return null;
            }

            yield return new WaitForEndOfFrame();
            // A still driver adds one and any movement subtracts three, so recovery is faster:
            // from 15, five moving samples reach 0.
            _untrackedFrames = SceneCamera.instance.driver.transform.position == _prevPosition
                ? Mathf.Clamp(_untrackedFrames + 1, 0, BadFrameCount)
                : Mathf.Clamp(_untrackedFrames - 3, 0, BadFrameCount);
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();

            // Compared after the next end-of-frame wait, so each check measures roughly one
            // frame's movement.
            _prevPosition = SceneCamera.instance.driver.transform.position;

            // While the score sits at a bound, every cycle starts another fade; each waits on
            // _isCoro and, with alpha already at its target, only reapplies the final state.
            if (_untrackedFrames == BadFrameCount)
            {
                StartCoroutine(ShowRecalibratingScreen());
            }
            else if (_untrackedFrames == 0)
            {
                StartCoroutine(HideRecalibratingScreen());
            }
        }
    }

    private void UpdateArkitTrackingState(UnityARCamera camera)
    {
        switch (camera.trackingState)
        {
            case ARTrackingState.ARTrackingStateNotAvailable:
                // No tracking data leaves the score unchanged.
                break;
            case ARTrackingState.ARTrackingStateLimited:
                _untrackedFrames = Mathf.Clamp(_untrackedFrames + 1, 0, BadFrameCount);
                break;
            case ARTrackingState.ARTrackingStateNormal:
                _untrackedFrames = Mathf.Clamp(_untrackedFrames - 1, 0, BadFrameCount);
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        if (_untrackedFrames == BadFrameCount)
        {
            StartCoroutine(ShowRecalibratingScreen());
        }
        else if (_untrackedFrames == 0)
        {
            StartCoroutine(HideRecalibratingScreen());
        }
    }

    private IEnumerator ShowRecalibratingScreen()
    {
        while (_isCoro)
        {
            yield return null;
        }

        _isCoro = true;
        while (_canvasGroup.alpha < 1)
        {
            // Unscaled time makes the fade take about one second even when Time.timeScale is zero.
            _canvasGroup.alpha += Mathf.Clamp(Time.unscaledDeltaTime, 0f, 1f);
            yield return null;
        }


        _canvasGroup.blocksRaycasts = true;
        _isCoro = false;

        // Input blocking and the tracking lock change only after the fade ends, and only if a
        // SceneCamera exists.
        if (SceneCamera.instance) SceneCamera.instance.trackingLock = true;
    }

    private IEnumerator HideRecalibratingScreen()
    {
        while (_isCoro)
        {
            yield return null;
        }

        _isCoro = true;
        while (_canvasGroup.alpha > 0)
        {
            _canvasGroup.alpha -= Mathf.Clamp(Time.unscaledDeltaTime, 0f, 1f);
            yield return null;
        }

        _canvasGroup.blocksRaycasts = false;
        _isCoro = false;

        if (SceneCamera.instance) SceneCamera.instance.trackingLock = false;
    }
}
