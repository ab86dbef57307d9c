/*
 * Turns on every non-null object in the ads array when this component wakes.
 */
using UnityEngine;

public class AdsActivator : MonoBehaviour {
	public bool destroy = false;
	public GameObject[] ads;

	void Awake () {
		for (int i = 0; i<ads.Length; i++)
		{
			if (ads[i]!=null)
			{
				ads[i].SetActive(true);
			}
		}
	}
}
