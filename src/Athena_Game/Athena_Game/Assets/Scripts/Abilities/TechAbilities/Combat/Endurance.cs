/*
 * Regenerates endurance on each passive tick at a rate cut by forward movement, lets other
 * abilities spend it through Change, and halves movement speed while it is low, doubling it back
 * on recovery.
 */
using UnityEngine;

public class Endurance : StatAbility
{
    public float regenRate = 10f;

    private MoveAbility moveAbility;
    private AttackAbility attackAbility;
    
    protected override void Start ()
    {
        moveAbility = GetAbility<MoveAbility> ();
        attackAbility = GetAbility<AttackAbility> ();

        base.Start ();
    }
    
    public override void Act ()
    {
        base.Act ();

        float currentRegenRate = regenRate;
        float forwardDirection = Mathf.Abs (moveAbility.moveDirection.y);

        // Example: regenRate 10 and refreshTime 0.02 give 0.2 per tick when standing, 0.1 with a
        // forward input of 0.3, and nothing above 0.5.
        if (forwardDirection > 0)
        {
            if (forwardDirection > 0.5f)
            {
                currentRegenRate = 0f;
            }
            else
            {
                currentRegenRate /= 2f;
            }
        }
        
        Value += currentRegenRate * refreshTime;
    }
    
    public void Change (float change)
    {
        Value += change;
    }

    protected override void OnLowValue ()
    {
        base.OnLowValue ();

        // The halving here and the doubling in OnNormalValue must stay paired, since other
        // abilities scale the same multiplier.
        moveAbility.speedMultiplyer *= 0.5f;
    }
    
    protected override void OnNormalValue ()
    {
        base.OnNormalValue ();

        if (moveAbility != null)
        {
            moveAbility.speedMultiplyer *= 2f;
        }
    }
}
