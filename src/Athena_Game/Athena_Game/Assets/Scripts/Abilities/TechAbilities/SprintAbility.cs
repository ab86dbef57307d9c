/*
 * Speeds up movement while the sprint is on and drains endurance for it each tick, turning the
 * sprint off and disabling the button when endurance runs out.
 */
using UnityEngine;
using UnityEngine.UI;

public class SprintAbility : PassiveAbility
{
    public Button button;
    public float enduranceDecrease = 5f;
    public float[] perLevelSpeedMultipliers;
    
    private MoveAbility moveAbility;
    private Endurance endurance;
    private float startTime;
    private bool active;

    protected override void Start ()
    {
        base.Start ();

        moveAbility = GetAbility<MoveAbility> ();
        endurance = GetAbility<Endurance> ();
    }

    public void Enable ()
    {
        if (!active && endurance.Value > 0)
        {
            active = true;
            // Disable divides by the factor for the current level, so the level must not change
            // between Enable and Disable or the multiplier drifts.
            moveAbility.speedMultiplyer *= perLevelSpeedMultipliers[level];
        }
    }
    
    public void Disable ()
    {
        if (active)
        {
            moveAbility.speedMultiplyer /= perLevelSpeedMultipliers[level];
            active = false;
        }
    }

    public override void Act ()
    {
        base.Act ();

        if (inMenu)
        {
            return;
        }
		
        if (active)
        {
            // Example: enduranceDecrease 5 drains 100 endurance in 20 seconds of sprinting.
            endurance.Value -= enduranceDecrease * refreshTime;
        }
		
        if (endurance.Value <= 0)
        {
            button.interactable = false;
            Disable ();
        }
        else
        {
            button.interactable = true;
        }
    }
}
