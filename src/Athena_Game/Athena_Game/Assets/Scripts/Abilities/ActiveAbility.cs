/*
 * Turns an ability on and off from a list of activator objects: the ability counts as active only
 * while it has at least one activator and no deactivators. Adding, removing or clearing
 * activators, and the per-frame pruning of destroyed ones, all end in UpdateState. UpdateState may
 * toggle the ability's own GameObject, runs the enable or disable handlers that show or hide the
 * player's UI button, and toggles the cooldown overlay. Act plays the action sound after the base
 * action.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ActiveAbility : Ability
{
    [SerializeField]
    protected List<Object> activators;
    public Button button;
    public Sprite buttonSprite;
    public float coolDown;
    public bool disableAbilityItself = true;
    public bool disableButtonOnDeactivate = true;
    public bool active;
    public AudioClip actionSound;

    private btnCd buttonCoolDown;

    protected override void Awake ()
    {
        base.Awake ();

        // Replaces any serialized contents, so every run starts with no activators.
        activators = new List<Object> ();
    }

    protected override void Start ()
    {
        base.Start ();

        if (playerAbility && !inMenu)
        {
            // Only the player's abilities outside the menu get a button here; the search includes
            // inactive children, so the cooldown object is found even while UpdateState has it
            // hidden.
            buttonCoolDown = button.GetComponentInChildren<btnCd> (true);
        }

        UpdateState ();
    }
	
    protected virtual void Update ()
    {
        for (int i = 0; i < activators.Count; i++)
        {
            // Unity's equality reports destroyed objects as null, so a destroyed activator is
            // dropped here and the state recomputed; i-- keeps the element that shifts into this
            // slot from being skipped.
            if (activators[i] == null)
            {
                activators.RemoveAt (i);
                UpdateState ();
                i--;
            }
        }
    }
	
    public override void Act ()
    {
        base.Act ();

        if (animal.audioSource != null && actionSound != null)
        {
            animal.audioSource.PlayOneShot (actionSound);
        }
    }

    protected override void OnEnable ()
    {
        base.OnEnable ();

        if (animal == Player.Instance && !inMenu)
        {
            button.interactable = true;

            if (disableButtonOnDeactivate)
            {
                button.gameObject.SetActive (true);
            }
        }
    }

    protected override void OnDisable ()
    {
        base.OnDisable ();

        if (animal == Player.Instance)
        {
            if (button != null)
            {
                button.interactable = false;

                if (disableButtonOnDeactivate)
                {
                    button.gameObject.SetActive (false);
                }
            }
            else
            {
                Debug.Log ("Button missing!");
            }
        }
    }

    protected override void UpdateState ()
    {
        // Example: one Home activator and no deactivators gives true; any deactivator forces false
        // whatever the activators are.
        active = deactivators.Count == 0 && activators.Count > 0;

        if (disableAbilityItself)
        {
            gameObject.SetActive (active);
        }

        // Called directly because with disableAbilityItself false no SetActive happens, so Unity
        // would not run these handlers.
        if (active)
        {
            OnEnable ();
        }
        else
        {
            OnDisable ();
        }

        if (buttonCoolDown != null)
        {
            buttonCoolDown.gameObject.SetActive (active);
        }
    }

    public void AddActivator (Object activator)
    {
        if (!activators.Contains (activator))
        {
            activators.Add (activator);
            UpdateState ();
        }
    }

    public bool RemoveActivator (Object activator)
    {
        bool changed = false;

        // Removes every occurrence; UpdateState runs even when nothing was removed, and the result
        // tells callers whether the object had been an activator.
        while (activators.Remove (activator))
        {
            changed = true;
        }
		
        UpdateState ();

        return changed;
    }

    public virtual void ClearActivators ()
    {
        while (activators.Count > 0)
        {
            activators.RemoveAt (0);
        }
		
        UpdateState ();
    }
}
