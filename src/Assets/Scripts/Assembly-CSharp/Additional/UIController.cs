/*
 * Shows the money count, fades a full-screen image to a colour and runs a timed progress bar. Each
 * effect is a coroutine whose handle is kept, so a new fade or progress call first stops the
 * running one of its kind. Instance finds the object by search once and then reuses it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{
	static UIController instance;
	public static UIController Instance
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType<UIController>();
			}

			return instance;
		}
	}

	public Text moneyText;
	public Image fader;
	public Image damageFader;
	public GameObject progressBar;
	public Image progressIcon;
	public StatBar progressFill;

	Coroutine fadeCoroutine;
	Coroutine progressCoroutine;

	public void SetMoney(int money)
	{
		moneyText.text = money.ToString();
	}

	public void FadeTo(Color color, float seconds)
	{
		if (fadeCoroutine != null)
		{
			StopCoroutine(fadeCoroutine);
		}
		fadeCoroutine = StartCoroutine(FadeCoroutine(color, seconds));
	}

	IEnumerator FadeCoroutine(Color color, float seconds)
	{
		Color startColor = fader.color;
		// Real time since startup is used so fades still advance while the game's time scale is 0.
		float startTime = Time.realtimeSinceStartup;
		float progress = 0f;
		while (progress < 1f)
		{
			yield return 0;
			progress = (Time.realtimeSinceStartup - startTime) / seconds;
			fader.color = Color.Lerp(startColor, color, progress);
		}
	}

	public void ShowProgressBar(Sprite sprite, float from, float to, float seconds, bool unscaled)
	{
		progressIcon.sprite = sprite;
		if (progressCoroutine != null)
		{
			StopCoroutine(progressCoroutine);
		}
		progressCoroutine = StartCoroutine(ProgressCoroutine(from, to, seconds, unscaled));
	}

	IEnumerator ProgressCoroutine(float from, float to, float seconds, bool unscaled)
	{
		progressBar.SetActive(true);
		float time = 0f;
		while (time < seconds)
		{
			// From 0 to 1 over 2 seconds, the fill is 0.25 after 0.5 seconds; with seconds 0 or
			// less the loop is skipped and the bar jumps straight to the end value.
			progressFill.FillRaw(Mathf.Lerp(from, to, time / seconds));
			yield return 0;
			time += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
		}
		progressFill.FillRaw(to);
		progressBar.SetActive(false);
	}
}
