/*
 * Base of every animal ability: it holds the owning animal, a level and flags set in Awake, and
 * offers empty virtual hooks for acting, levelling and reacting to items a trigger reports.
 * Whether it runs is decided by a list of deactivators: any object in it disables the component,
 * and it is enabled again once the list is empty. ForceStart runs Start early.
 */
using UnityEngine;
using System.Collections.Generic;

public class Ability : MonoBehaviour
{
    public Animal animal;
    public int level;
    public bool inMenu;
    public bool playerAbility;

    [SerializeField]
    protected List<Object> deactivators;

    protected bool started;

    protected virtual void Awake ()
    {
        // inMenu is true while scene index 0 is loaded; playerAbility reads animal, so animal has
        // to be set before Awake, as LinkAbilities does in the scene builder.
        inMenu = Application.loadedLevel == 0;
        playerAbility = animal is Player;
    }

    protected virtual void Start ()
    {
        started = true;
    }

    protected virtual void OnEnable ()
    {
    }

    protected virtual void OnDisable ()
    {
    }

    public void ForceStart ()
    {
        if (!started)
        {
            Start ();
        }
    }

    public virtual void Act ()
    {
    }

    public virtual void UpdateLevel ()
    {
    }

    public virtual bool CheckItem (GameObject item)
    {
        return false;
    }

    public virtual void UncheckItem (GameObject item)
    {
    }

    public T GetAbility<T> () where T : Ability
    {
        return animal.GetAbility<T> ();
    }

    public void AddDeactivator (Object deactivator)
    {
        if (!deactivators.Contains (deactivator))
        {
            deactivators.Add (deactivator);
        }

        UpdateState ();
    }

    public void RemoveDeactivator (Object deactivator)
    {
        deactivators.Remove (deactivator);

        // A destroyed Unity object tests false here, so a removal during teardown leaves the
        // destroyed component alone.
        if (this)
        {
            UpdateState ();
        }
    }

    protected virtual void UpdateState ()
    {
        enabled = deactivators.Count == 0;
    }
}
