/*
 * Gives a floor tile a swap-in material while it is stepped on, an optional footstep clip, and an
 * option to kill the player. It restores its original material when stepped off.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Tile : MonoBehaviour {
	public GameObject geo;
	public Material steppedMaterial;
	Material standardMaterial;
	Renderer rend;
	public AudioClip footstep;
	public bool killOnStep;

	// Use this for initialization
	void Start () {
		rend = geo.GetComponent<Renderer>();
		// Saved at Start so that StepOff can put back the material the tile began with.
		standardMaterial = rend.material;
	}
	
	public void StepOn()
	{
		if (steppedMaterial)
			rend.material = steppedMaterial;

		if (killOnStep) {
			SceneCamera.instance.KillPlayer();
		}
	}

	public void StepOff()
	{
		rend.material = standardMaterial;
	}
}
