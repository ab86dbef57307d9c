/*
 * Pages a horizontal ScrollRect left or right by a fixed number of items with an eased motion.
 * Start counts the items and records the current position as the target. Each button press moves
 * the target by one page, clamped to 0..1, and restarts the easing coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScrollViewHelper : MonoBehaviour
{
	public ScrollRect scrollRect;

	public bool contentIsChild = true;

    public int totalItems = 0;

    public int itemsPerScroll = 3;

    float scrollTarget = 0f;

    void Start()
    {
        if (scrollRect == null)
        {
			scrollRect = GetComponent<ScrollRect>();
        }

		// With contentIsChild set, items are the children of content's first child rather than of
		// content itself.
		if (contentIsChild)
		{
			totalItems = scrollRect.content.GetChild(0).childCount;
		}
		else
		{
			totalItems = scrollRect.content.childCount;
		}

        scrollTarget = scrollRect.horizontalNormalizedPosition;
    }

    Coroutine moveScrollCoroutine;

    public void ScrollRight()
    {
        // Example: 3 per scroll with 12 items moves the target by 0.25. With zero items the step
        // is infinite, and the clamp pins the target to an end.
        scrollTarget += (float)itemsPerScroll / (float)totalItems;
        if (scrollTarget > 1)
        {
            scrollTarget = 1f;
        }
        MoveScroll();
    }
    public void ScrollLeft()
    {
        scrollTarget -= (float)itemsPerScroll / (float)totalItems;
        if (scrollTarget < 0)
        {
            scrollTarget = 0f;
        }
        MoveScroll();
    }

    void MoveScroll()
    {
        if (moveScrollCoroutine != null)
        {
            StopCoroutine(moveScrollCoroutine);
        }
        moveScrollCoroutine = StartCoroutine(MoveScrollCoroutine());
    }

    IEnumerator MoveScrollCoroutine()
    {
        float distance = float.PositiveInfinity;
        while (scrollRect.horizontalNormalizedPosition != scrollTarget && distance > 0.01f)
        {
            // Halving the gap each frame stops once it is within 0.01. From 0.25 that takes five
            // frames, so the position settles near the target, not exactly on it.
            scrollRect.horizontalNormalizedPosition = Mathf.Lerp(scrollRect.horizontalNormalizedPosition, scrollTarget, 0.5f);
            distance = Mathf.Abs(scrollTarget - scrollRect.horizontalNormalizedPosition);
            yield return 0;
        }
    }
}
