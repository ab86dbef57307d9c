/*
 * Swings skybox exposure and ambient intensity around 0.8 along a cosine.
 */
using UnityEngine;

public class DayAndNight : MonoBehaviour {
	float DayLength = 360f;
	float DayFrequency;
	float defaultExposure = 0.8f;
	float exposure;

	void Start () {
		DayFrequency = Mathf.PI / DayLength;
	}

	void Update () {
		// With a frequency of π/360, a cycle lasts 720 seconds: exposure is 1.1 at the start and
		// 0.5 at 360 seconds.
		exposure = defaultExposure + Mathf.Cos(Time.time * DayFrequency) * 0.3f;
		RenderSettings.skybox.SetFloat("_Exposure", exposure);
		RenderSettings.ambientIntensity = exposure;
	}
}
