/*
 * Spawns copies of a prefab at this object's position, rotation and scale at a fixed rate. It
 * keeps up to limit instances, then reuses the existing ones in turn. A respawn restarts the timer
 * from timerOffset and can delete all the copies.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SpawnPrefab : MonoBehaviour {
	float timer = 0f;
	public bool deleteObjectsOnRespawn;
	public GameObject prefabToSpawn;
	public float timerOffset;
	public float ratePerSecond = 1f;
	private List<GameObject> instances = new List<GameObject>();
	private int reuseIndex = -1;
	public int limit = 1000;

	// Use this for initialization
	void Start () {
		timer = timerOffset;
		SceneCamera.instance.RespawnPlayerEvent.AddListener(RespawnCallback);
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		// For example, ratePerSecond 2 spawns every 0.5 s; a larger timerOffset makes the first
		// spawn come sooner.
		if (timer > 1f / ratePerSecond) {
			SpawnNew();
		}
	}

	void SpawnNew()
	{
		GameObject instance;
		if (instances.Count < limit)
		{
			instance = Instantiate(prefabToSpawn);
			instances.Add(instance);
		}
		else
		{
			// Once the limit is reached, instances are reused round-robin in creation order.
			reuseIndex++;
			if (reuseIndex >= instances.Count)
				reuseIndex = 0;
			instance = instances[reuseIndex];
		}

		instance.SetActive(true);
		instance.transform.localScale = transform.lossyScale;
		instance.transform.position = transform.position;
		instance.transform.rotation = transform.rotation;
		timer = 0f;
	}

	void RespawnCallback()
	{
		if (deleteObjectsOnRespawn) {
			DeleteAllInstances();
		}
		timer = timerOffset;
	}

	void DeleteAllInstances()
	{
		// Walking backward means RemoveAt never shifts an index that has not been visited yet.
		for (int i = instances.Count - 1; i >= 0; i--)
		{
			GameObject obj = instances[i];
			instances.RemoveAt(i);
			DestroyImmediate(obj);
		}
	}

	void OnDestroy()
	{
		DeleteAllInstances();
		SceneCamera.instance.RespawnPlayerEvent.RemoveListener(RespawnCallback);
	}
}
