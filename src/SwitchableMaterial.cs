/*
 * Shows the on or off state by swapping the renderer's material; Awake applies the initial
 * switchedOn value so the renderer matches it from the start.
 */
using UnityEngine;

public class SwitchableMaterial : Switchable
{
    public Material onMat;
    public Material offMat;
    public bool switchedOn = false;

    Renderer rend;

    private void Awake()
    {
        rend = gameObject.GetComponent<Renderer>();

        if (switchedOn)
            SwitchOn();
        else
            SwitchOff();
    }

    public override void SwitchOn()
    {
        rend.material = onMat;
        switchedOn = true;
    }

    public override void SwitchOff()
    {
        rend.material = offMat;
        switchedOn = false;
    }

}
