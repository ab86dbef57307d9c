/*
 * Runs Act repeatedly while the ability is enabled, driven by one coroutine chosen by type: every
 * frame, every physics step, or every refreshTime seconds, while None runs nothing. Before each
 * Act the frame and physics loops set refreshTime to the step length, which subclasses multiply
 * their per-second rates by. An optional delay is waited out once and then cleared.
 */
using UnityEngine;
using System.Collections;

public class PassiveAbility : Ability
{
    public enum RefreshType
    {
        Update,
        FixedUpdate,
        TimedDelay,
        None
    }

    public RefreshType type;
    public float refreshTime;
    public float delay;
	
    private Coroutine mainCoroutine;

    protected override void OnEnable ()
    {
        base.OnEnable ();

        switch (type)
        {
            case RefreshType.Update:
                mainCoroutine = StartCoroutine (UpdateCoroutine ());
                break;
            case RefreshType.FixedUpdate:
                mainCoroutine = StartCoroutine (FixedUpdateCoroutine ());
                break;
            case RefreshType.TimedDelay:
                mainCoroutine = StartCoroutine (TimedCoroutine ());
                break;
        }
    }
	
    protected override void OnDisable ()
    {
        base.OnDisable ();

        if (mainCoroutine != null)
        {
            StopCoroutine (mainCoroutine);
        }
    }

    IEnumerator UpdateCoroutine ()
    {
        while (enabled)
        {
            yield return 0;

            if (delay != 0)
            {
                yield return Delay ();
            }

            // Overwrites refreshTime with the frame time, so in Update mode the serialized value
            // is ignored.
            refreshTime = Time.deltaTime;
            Act ();
        }
    }

    IEnumerator FixedUpdateCoroutine ()
    {
        while (enabled)
        {
            yield return new WaitForFixedUpdate ();

            if (delay != 0)
            {
                yield return Delay ();
            }

            refreshTime = Time.fixedDeltaTime;
            Act ();
        }
    }

    IEnumerator TimedCoroutine ()
    {
        while (enabled)
        {
            // Here refreshTime is the interval itself, and Act sees that same value as the elapsed
            // time.
            yield return new WaitForSeconds (refreshTime);

            if (delay != 0)
            {
                yield return Delay ();
            }
			
            Act ();
        }
    }

    /// <summary>
    /// One-shot wait: delay 2 waits two scaled seconds and then drops to 0, so later loop passes
    /// and later enables skip it; a negative delay is just reset to 0.
    /// </summary>
    IEnumerator Delay ()
    {
        if (delay > 0)
        {
            float tempDelay = delay;
            yield return new WaitForSeconds (tempDelay);
            delay -= tempDelay;
        }	
        else if (delay < 0)
        {
            delay = 0;
        }
    }
}
