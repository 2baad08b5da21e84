/*
 * Works out which Tile the player stands on by checking the camera's floor collider every frame.
 * It calls StepOff on the old tile and StepOn on the new one, and plays the new tile's footstep. A
 * respawn steps off the current tile.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TileStepper : MonoBehaviour {
	Tile currentTile;
	Collider previousFloorCollider;
	AudioSource footstepAudio;


	// Use this for initialization
	void Start () {
		footstepAudio = SceneCamera.instance.feetCollider.gameObject.AddComponent<AudioSource>();
		footstepAudio.spatialBlend = 1f;
		footstepAudio.loop = false;

		SceneCamera.instance.RespawnPlayerEvent.AddListener(RespawnCallback);
	}
	
	// Update is called once per frame
	void Update () {
		// Tiles are only looked up when the collider changes, not every frame.
		if (SceneCamera.instance.floorCollider != previousFloorCollider) {
			previousFloorCollider = SceneCamera.instance.floorCollider;
			SwitchTiles(SceneCamera.instance.floorCollider);
		}
	}

	void RespawnCallback()
	{
		if (currentTile != null) {
			currentTile.StepOff();
		}
		currentTile = null;
	}

	void SwitchTiles(Collider newCollider)
	{
		Tile oldTile = currentTile;
		if (newCollider == null) {
			currentTile = null;
		}
		else
		{
			// The Tile can sit on the collider or on any parent, so several colliders of one tile
			// resolve to the same Tile and do not re-trigger it.
			currentTile = newCollider.gameObject.GetComponentInParent<Tile>();
		}

		if (currentTile == oldTile)
			return;

		if (oldTile != null) {
			oldTile.StepOff();
		}

		if (currentTile != null) {
			currentTile.StepOn();
			if (currentTile.footstep != null) {
				// For example, a player speed of 2 gives a pitch of 1.5 and a volume of 0.2;
				// standing still gives a pitch of 0.5 and no sound.
				footstepAudio.pitch = SceneCamera.instance.velocity.magnitude * 0.5f + 0.5f;
				footstepAudio.volume = SceneCamera.instance.velocity.magnitude * 0.1f;
				footstepAudio.clip = currentTile.footstep;
				footstepAudio.Play();
			}
		}
	}

	void OnDestroy()
	{
		SceneCamera.instance.RespawnPlayerEvent.RemoveListener(RespawnCallback);
	}
}
