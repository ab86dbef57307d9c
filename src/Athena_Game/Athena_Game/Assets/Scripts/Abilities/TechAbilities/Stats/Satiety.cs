/*
 * Lowers satiety each tick and, once it is empty, damages health at damageSpeed per second.
 */
using UnityEngine;

public class Satiety : StatAbility
{
    public float lowingSpeed = 0.5f;
    public float damageSpeed = 1f;
    
    private Health health;

    protected override void Start ()
    {
        base.Start ();

        health = GetAbility<Health> ();
    }
    
    public override void Act ()
    {
        base.Act ();
        Value -= lowingSpeed * refreshTime;
        
        // Exact zero works because the setter clamps negative results to 0.
        if (Value == 0)
        {
            health.ApplyDamage (damageSpeed * refreshTime, false);
        }
    }
}
