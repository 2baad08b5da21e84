using UnityEngine;

/// <summary>
/// This class enables/disables sets of game objects
/// based on a Savable int.
/// </summary>
public class SavableSwitcher : MonoBehaviour
{
    // name of the savable
    public string variableName;

    // The result we are comparing to
    public int compareToInt;

    // Objects to enable/disable if the result is true
    public GameObject[] enableIfTrue;

    // Objects to enabled/disable if the result is false
    public GameObject[] enableIfFalse;

    /// <summary>
    /// Runs in Awake so the objects are switched before any Start methods in the scene run.
    /// </summary>
    private void Awake()
    {
        // Start off by updating
        ForceUpdate();
    }

    /// <summary>
    /// Function that enables/disables objects based on if the
    /// saved value is equal to compareToInt.
    /// </summary>
    public void ForceUpdate()
    {
        // the savable we are checking
        Savable savable = new Savable(variableName, 0);

        // if the values the same, then enable the object, otherwise disable
        if (savable.GetInt() == compareToInt)
        {
            // The two sets are always mutually exclusive. An object listed in both ends up in the
            // state set by enableIfFalse.
            foreach (GameObject thing in enableIfTrue)
            {
                thing.SetActive(true);
            }

            foreach (GameObject thing in enableIfFalse)
            {
                thing.SetActive(false);
            }

        }
        else
        {

            foreach (GameObject thing in enableIfTrue)
            {
                thing.SetActive(false);
            }

            foreach (GameObject thing in enableIfFalse)
            {
                thing.SetActive(true);
            }

        }
    }
}
