/*
 * Holds a bounded numeric stat whose setter clamps to the range 0 to maxValue, fires hooks when
 * the value crosses lowValue, and mirrors the fraction into the player's stat bar. Awake fills the
 * stat before base setup, Start reassigns it through the setter so the bar is drawn full, and
 * UpdateLevel reads the new maximum from the per-level table.
 */
using UnityEngine;

public class StatAbility : PassiveAbility
{
    [SerializeField]
    private float value;
    public StatBar statBar;
    public int[] perLevelStats;
    public float lowValue = 0.25f;
    public float maxValue = 100f;

    public float Value
    {
        set
        {
            if (!inMenu)
            {
                // The crossing checks compare the incoming unclamped value with the stored one:
                // with lowValue 0.25, going from 1 to 0.2 fires OnLowValue, while landing exactly
                // on 0.25 fires neither hook.
                if (value < lowValue && this.value >= lowValue)
                {
                    OnLowValue ();
                }
                else if (value > lowValue && this.value <= lowValue)
                {
                    OnNormalValue ();
                }

                if (value <= maxValue)
                {
                    if (value > 0)
                    {
                        this.value = value;
                    }
                    else
                    {
                        this.value = 0;
                    }
                }
                else
                {
                    this.value = maxValue;
                }

                if (playerAbility)
                {
                    statBar.FillAmount = this.value / maxValue;
                }
            }
        }
        get
        {
            return value;
        }
    }

    protected override void Awake ()
    {
        value = maxValue;

        base.Awake ();
    }
	
    protected override void Start ()
    {
        base.Start ();

        Value = maxValue;
    }

    protected virtual void OnNormalValue ()
    {
    }

    protected virtual void OnLowValue ()
    {
    }

    public override void UpdateLevel ()
    {
        base.UpdateLevel ();

        // Only the cap changes; the current value stays as it is until the next assignment clamps
        // it.
        maxValue = perLevelStats[level];
    }

    public void UpdateToMaxValue ()
    {
        Value = maxValue;
    }
}
