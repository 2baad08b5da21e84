using UnityEngine;

/// <summary>
/// This class acts as a script hook for when the player
/// enters the trigger zone.
/// 
/// Meant to be used when wanting to specify information
/// when the player touches a trigger.
/// </summary>
public class PlayerTrigger : MonoBehaviour
{
    public GameObject[] enableOnTrigger;
    public GameObject[] disableOnTrigger;

    /// <summary>
    /// Both arrays are applied only for the player and only while the scene camera is alive.
    /// Enabling runs before disabling, so an object listed in both ends up inactive.
    /// </summary>
    private void OnTriggerEnter(Collider col)
    {
        // If the collider is not the player, then do nothing
        if(!col.CompareTag("Player") || SceneCamera.instance.dead) return;

        // Otherwise, run anything that needs to be checked on trigger
        foreach (GameObject thing in enableOnTrigger)
        {
            thing.SetActive(true);
        }
        foreach (GameObject thing in disableOnTrigger)
        {
            thing.SetActive(false);
        }
        // Subclass hook, run after both object lists have been applied.
        ExecuteOnTrigger();
    }

    /// <summary>
    /// Meant to be overriden,
    /// holds the script that will execute once the player
    /// touches the trigger.
    /// </summary>
    protected virtual void ExecuteOnTrigger() { }
}
