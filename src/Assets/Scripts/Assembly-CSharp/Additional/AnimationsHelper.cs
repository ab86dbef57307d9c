/*
 * Gives callers one way to drive a character's animation, whether it has an Animator or only a
 * legacy Animation component. SetBool and SetTrigger go straight to the Animator when one is
 * found. Otherwise the name picks a CharacterAction, which cross-fades or queues its clip and
 * broadcasts its event messages. Update keeps currentAction in step with the legacy clip once the
 * playing one ends.
 */
using System;
using UnityEngine;

[Serializable]
public class CharacterAction
{
    [Serializable]
    public class AnimationEvent
    {
        public GameObject go;
        public string functionName;
        public float delay;
    }

    public string name;

    public string animationName;

    public float speed = 1;

    public bool interrupt;

    public bool mustEnd;

    public float blendTime;

    public AnimationEvent[] events;

    /// <summary>
    /// Sends every event's functionName to its object and that object's children at once.
    /// </summary>
    public void Act()
    {
        foreach (AnimationEvent trigger in events)
        {
            trigger.go.BroadcastMessage(trigger.functionName);
        }
    }
}

public class AnimationsHelper : MonoBehaviour
{
    public Animator animator;
    public new Animation animation;

    public GameObject target;

    public CharacterAction[] actions;

    public CharacterAction currentAction;

    /// <summary>
    /// The Animator wins when both exist, so a character with both is driven only through the
    /// Animator.
    /// </summary>
    void Awake()
    {
        animator = GetComponentInChildren<Animator>();
        animation = GetComponentInChildren<Animation>();

        if (animator != null)
        {
            target = animator.gameObject;
        }
        else if (animation != null)
        {
            target = animation.gameObject;
        }
    }

    void Update()
    {
        // With no Animator, once the current clip stops, currentAction becomes the action whose
        // clip is the Animation's default clip. currentAction must already be set, or reading its
        // animationName throws.
        if (animator == null)
        {
            if (!animation.IsPlaying(currentAction.animationName))
            {
                foreach (CharacterAction action in actions)
                {
                    if (action.animationName == animation.clip.name)
                    {
                        currentAction = action;
                        break;
                    }
                }

            }
        }
    }

    public void SetBool(string _name, bool value)
    {
        if (animator != null)
        {
            animator.SetBool(_name, value);
        }
        else
        {
            ApplyAction(_name);
        }
    }

    public void SetTrigger(string _name)
    {
        if (animator != null)
        {
            animator.SetTrigger(_name);
        }
        else
        {
            ApplyAction(_name);
        }
    }

    /// <summary>
    /// Only the first action with a matching name runs, and its events fire whether its clip played
    /// now or was queued.
    /// </summary>
    void ApplyAction(string _name)
    {
        for (int i = 0; i < actions.Length; i++)
        {
            if (actions[i].name == _name)
            {
                if (PlayAnimation(actions[i]))
                {
                    currentAction = actions[i];
                }

                actions[i].Act();
                break;
            }
        }
    }

    bool PlayAnimation(CharacterAction action)
    {
        foreach (var animationEvent in action.events)
        {
            if (animationEvent.go == null)
            {
                animationEvent.go = animation.gameObject;
            }
        }

        // An interrupting action cuts in unless the current one is marked mustEnd. Only in that
        // case is its speed applied and it becomes currentAction. Otherwise its clip is queued
        // after the current one and currentAction stays.
        if (action.interrupt && currentAction.mustEnd == false)
        {
            animation[action.animationName].speed = action.speed;
            animation.CrossFade(action.animationName, action.blendTime);

            return true;
        }
        else
        {
            animation.CrossFadeQueued(action.animationName, action.blendTime);
            return false;
        }
    }
}
