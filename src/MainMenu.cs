using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}

	/// <summary>
	/// Finds the manager by object name each call, so it must exist as "GameManager" in the loaded
	/// scenes.
	/// </summary>
	public void LoadScene(string sceneToLoad)
	{
		GameManager gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		gameManager.LoadScene(sceneToLoad);
	}
}
