/*
 * Alternates two groups of lights forever: each call turns one group on and the other off, then
 * schedules the opposite call after frequency seconds. Lights are paired by index, so secondLights
 * needs at least firstLights.Length entries.
 */
using UnityEngine;

public class BackLightsEffect : MonoBehaviour 
{
	public Light[] firstLights;
	public Light[] secondLights;
	
	public float frequency = 0.5f;

	void Start () 
	{
		showFirstLight();
	}

	public void showFirstLight()
	{
		for(int i=0; i < firstLights.Length; i++)
		{
			firstLights[i].gameObject.SetActive(true);
			secondLights[i].gameObject.SetActive(false);
		}
		Invoke("showSecondLight",frequency);
	}

	public void showSecondLight()
	{
		for(int i=0; i < firstLights.Length; i++)
		{
			firstLights[i].gameObject.SetActive(false);
			secondLights[i].gameObject.SetActive(true);
		}
		Invoke("showFirstLight",frequency);
	}
}
