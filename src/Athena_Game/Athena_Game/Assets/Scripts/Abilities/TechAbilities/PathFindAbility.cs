/*
 * Each Act recomputes moveDirection as a flat unit vector toward target, or zero when the target
 * is missing or within stopDistance horizontally. TargetReached means a target exists and that
 * zero was reached.
 */
using UnityEngine;

public class PathFindAbility : PassiveAbility
{
    public Transform target;
    public Vector3 moveDirection;
    public float stopDistance = 1.5f;

    public bool TargetReached
    {
        get
        {
            return target != null && moveDirection == Vector3.zero;
        }
    }

    public override void Act ()
    {
        base.Act ();

        moveDirection = Vector3.zero;

        if (target != null)
        {
            Vector3 direction = target.position - animal.transform.position;
            direction.y = 0f;

            if (direction.magnitude > stopDistance)
            {
                moveDirection = direction.normalized;
            }
        }
    }
}
