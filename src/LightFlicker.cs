using UnityEngine;

/// <summary>
/// Randomly jitters a Light's intensity each frame around its starting value by up to plus or minus
/// flickerAmount.
/// </summary>
public class LightFlicker : MonoBehaviour
{
	public float flickerAmount = 0.1f;
	float defaultIntensity;
	Light thisLight;


	// Use this for initialization
	void Start()
	{
		thisLight = gameObject.GetComponent<Light>();
		defaultIntensity = thisLight.intensity;
	}
	
	// Update is called once per frame
	void Update()
	{
		float offset = Random.Range(-flickerAmount, flickerAmount);
		thisLight.intensity = defaultIntensity + offset;
	}
}
