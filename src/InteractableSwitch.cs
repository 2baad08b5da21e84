using UnityEngine;

/// <summary>
/// A tappable switch: its switchables are on while it is held and off when it is released.
/// Needs a collider for the tap's raycast.
/// </summary>
public class InteractableSwitch : MonoBehaviour, IInteractable
{
    public Switchable[] switchables;
    public float interactionDistance = 2.0f;

    public float maxInteractionDistance
    {
        get { return interactionDistance; }
    }

    public void OnClick()
    {
        foreach (Switchable switchable in switchables)
        {
            switchable.SwitchOn();
        }
    }

    public void OnRelease()
    {
        foreach (Switchable switchable in switchables)
        {
            switchable.SwitchOff();
        }
    }
}
