/*
 * Shows the state by activating or deactivating its own GameObject; Awake applies the initial
 * switchedOn value.
 */
using UnityEngine;

public class SwitchableObject : Switchable
{
    public bool switchedOn = false;

    private void Awake()
    {
        if (switchedOn)
            SwitchOn();
        else
            SwitchOff();
    }

    public override void SwitchOn()
    {
        gameObject.SetActive(true);
        switchedOn = true;
    }

    public override void SwitchOff()
    {
        gameObject.SetActive(false);
        switchedOn = false;
    }
}
