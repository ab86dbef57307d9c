/*
 * Draws a bar whose width eases toward FillAmount times its original width, and blinks a fader
 * image while the value stays below a quarter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StatBar : MonoBehaviour
{
	public Image bar;
	public Image fader;
	Coroutine faderCoroutine;

	public Vector2 originSize;
    float fillAmount = 1f;

    public float FillAmount
    {
        get { return fillAmount; }
        set { fillAmount = value; CheckState(); }
    }
	
	void Awake()
	{
		// A zero in either axis makes the bar's current size the full-width reference.
		if(originSize.x == 0 || originSize.y == 0)
		{
			originSize = bar.rectTransform.sizeDelta;
		}
	}

	// Update is called once per frame
	void Update ()
	{
        Vector2 barSize = bar.rectTransform.sizeDelta;
        // Example: original width 200 and FillAmount 0.5 aim at 100. Each frame closes 8 times the
        // unscaled frame time of the gap, about 13% at 60 fps, so pausing time does not stop it.
        barSize.x = Mathf.Lerp(barSize.x, fillAmount * originSize.x, Time.unscaledDeltaTime * 8);
		bar.rectTransform.sizeDelta = barSize;
	}

    /// <summary>
    /// Sets the width at once with no easing; Update then pulls it back toward FillAmount.
    /// </summary>
    public void FillRaw(float fillValue)
    {
        if (originSize.x == 0 || originSize.y == 0)
        {
            originSize = bar.rectTransform.sizeDelta;
        }

        Vector2 barSize = bar.rectTransform.sizeDelta;
        barSize.x = fillValue * originSize.x;
        bar.rectTransform.sizeDelta = barSize;
    }

	void CheckState()
	{
		if( fader != null && gameObject.activeInHierarchy == true)
		{
			if(fillAmount < 0.25f)
			{
				if(faderCoroutine == null)
				{
					faderCoroutine = StartCoroutine(FaderCoroutine(Color.white));
				}
			}
		}
	}

	IEnumerator FaderCoroutine(Color fadeColor)
	{
        Color color = fadeColor;
		color.a = 0.0f;
		while(fillAmount < 0.25f)
		{
			// Alpha swings between 0 and 1 at 8 per second, about an eighth of a second each way.
			// It ends at full alpha once the value recovers.
			while(fillAmount < 0.25f && color.a > 0)
			{
				color.a -= Time.deltaTime * 8f;
				fader.color = color;
				yield return 0;
			}
			while(fillAmount < 0.25f && color.a < 1.0f)
			{
				color.a += Time.deltaTime * 8f;
				fader.color = color;
				yield return 0;
			}
			color.a = 1.0f;
			fader.color = color;
		}
		color.a = 1.0f;
		fader.color = color;
	}
}
