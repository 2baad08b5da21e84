/*
 * Base for components that other code turns on and off.
 */
using UnityEngine;

public abstract class Switchable : MonoBehaviour
{
    public abstract void SwitchOn();

    public abstract void SwitchOff();
}
