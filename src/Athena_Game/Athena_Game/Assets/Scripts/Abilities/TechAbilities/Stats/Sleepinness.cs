/*
 * Lowers sleepiness each tick and forces sleep once it reaches 5 or less; Regen refills it.
 */
using UnityEngine;

public class Sleepinness : StatAbility
{
    public float decreaseSpeed = 0.3f;
    
    private SleepAbility sleepAbility;

    protected override void Start ()
    {
        base.Start ();
        sleepAbility = GetAbility<SleepAbility> ();
    }
    
    public override void Act ()
    {
        base.Act ();
        Value -= decreaseSpeed * refreshTime;
        
        // SleepAbility turns this ability off while sleeping, which stops these ticks.
        if (Value <= 5)
        {
            sleepAbility.ForcedSleep ();
        }
    }

    public void Regen (float regen)
    {
        Value += regen;
    }
}
