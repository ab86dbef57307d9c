/*
 * Tracks hit points as a stat and runs damage, death and revival. ApplyDamage lowers the value;
 * for the player it may kill a random ally on attacks and starts a short screen flash. Reaching
 * zero calls Die, which blocks every ability, freezes the body and either ends the game or drops
 * the ally from the player's saved allies. Resurrect undoes those steps and refills the value.
 */
using UnityEngine;
using System.Collections;

public class Health : StatAbility
{
    public AudioClip attackedSound;
    public float lastDamage;
    
    private Coroutine damageFadeCoroutine;
    private GetAllysAbility getAllysAbility;
    
    protected override void Start ()
    {
        base.Start ();

        getAllysAbility = GetAbility<GetAllysAbility> ();
    }

    public void Resurrect ()
    {
        animal.animator.SetBool ("dead", false);
        animal.animator.SetTrigger ("die");

        foreach (Ability ability in animal.abilities)
        {
            ability.RemoveDeactivator (this);
        }

        Rigidbody rb = animal.GetComponent<Rigidbody> ();
        rb.constraints = RigidbodyConstraints.FreezeRotation;
        Value = maxValue;
    }

    /// <summary>
    /// Returns true only for the hit that kills; an animal already at zero takes no damage and
    /// reports false.
    /// </summary>
    public bool ApplyDamage (float damage, bool isAttack)
    {
        if (Value == 0)
        {
            return false;
        }

        Value -= damage;

        if (playerAbility)
        {
            // On an attack against the player, 5 percent of hits make a random ally take 9999
            // damage.
            if (getAllysAbility != null && isAttack && Random.value < 0.05f)
            {
                AllyAbility ally = getAllysAbility.allies.RandomItem ();

                if (ally != null)
                {
                    ally.GetAbility<Health>().ApplyDamage (9999f, true);
                }
            }

            lastDamage = Time.time;
            
            // A new hit restarts the flash from full opacity.
            if (damageFadeCoroutine != null)
            {
                StopCoroutine (damageFadeCoroutine);
            }
            
            damageFadeCoroutine = StartCoroutine (DamageFadeCoroutine ());
        }
        
        // The setter clamps at zero, so this catches every lethal hit; the attacked sound plays
        // only when the animal survives.
        if (Value <= 0)
        {
            Die ();
            return true;
        }

        if (isAttack && animal.audioSource != null && attackedSound != null)
        {
            animal.audioSource.PlayOneShot (attackedSound);
        }

        return false;
    }
    
    public void Regen (float regen)
    {
        Value += regen;
    }
    
    IEnumerator DamageFadeCoroutine ()
    {
        float time = Time.time + 0.3f;
        Color fadeColor = Color.white;
        fadeColor.a = 1f;

        while (time > Time.time && fadeColor.a > 0)
        {
            // Alpha falls linearly over 0.3 seconds: 0.15 seconds after the hit it is 0.5.
            float progress = (Time.time - (time - 0.3f)) / 0.3f;
            fadeColor.a = 1f - progress;
            UIController.Instance.damageFader.color = fadeColor;
            yield return 0;
        }
    }
    
    void Die ()
    {
        animal.animator.SetBool ("dead", true);
        animal.animator.SetTrigger ("die");

        foreach (Ability ability in animal.abilities)
        {
            // Every ability gets this component as a deactivator, and Resurrect removes it again.
            ability.AddDeactivator (this);
        }
		
        Rigidbody rb = animal.GetComponent<Rigidbody> ();
        rb.constraints = RigidbodyConstraints.FreezeAll;

        if (playerAbility)
        {
            LANRIDOR.GameManager.Instance.Lose ();
        }
        else
        {
            AllyAbility allyAbility = GetAbility<AllyAbility> ();

            if (allyAbility != null)
            {
                if (allyAbility.isAlly)
                {
                    // Uses the player's ally list, since this Health belongs to the ally itself.
                    GetAllysAbility getAllysAbility = Player.Instance.GetAbility<GetAllysAbility> ();
                    getAllysAbility.allies.Remove (allyAbility);
                    getAllysAbility.alliesCount--;
                    PlayerPrefs.SetInt ("alliesCount", getAllysAbility.alliesCount);
                }
            }
        }
    }
}
