/*
 * Places the scene camera at one of several menu positions, chosen by an index saved under
 * "MenuStartingPoint", and lets other code save a new index. Awake reads the index and moves the
 * camera. SetStartingPoint only saves it, so the move takes effect the next time this component
 * wakes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuStartingPoints : MonoBehaviour {
	public GameObject[] startingPoints;
	Savable menuStartingPoint;

	[HideInInspector]
	public static MenuStartingPoints instance {
		get;
		private set;
	}

	private void Awake()
	{
		instance = this;
		menuStartingPoint = new Savable("MenuStartingPoint", 0);
		int startingPoint = menuStartingPoint.GetInt();
		// The saved index must be within the bounds of startingPoints; the default is 0.
		SceneCamera.instance.transform.position = startingPoints[startingPoint].transform.position;
		SceneCamera.instance.transform.rotation = startingPoints[startingPoint].transform.rotation;	
	}

	public void SetStartingPoint(int newStartingPoint)
	{
		menuStartingPoint.SetInt(newStartingPoint);
	}
}
