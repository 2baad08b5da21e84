using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Shows the camera's running total distance, rounded to whole meters, on a TextMesh each frame.
/// </summary>
public class TotalDistanceTraveledDisplay : MonoBehaviour {
	TextMesh distanceTraveledText;

	// Use this for initialization
	void Start()
	{
		distanceTraveledText = gameObject.GetComponent<TextMesh>();
	}

	// Update is called once per frame
	void Update()
	{
		distanceTraveledText.text = "Total distance traveled: " + SceneCamera.instance.realDistanceTraveled.ToString("0") + " meters";
	}
}
