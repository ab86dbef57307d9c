/*
 * Moves and turns the animal from moveDirection on each passive tick, with y driving forward
 * travel and x driving turning. It can optionally tilt the animal to the ground below, and it
 * feeds the result to the animator.
 */
using UnityEngine;

public class MoveAbility : PassiveAbility
{
    public Vector3 moveDirection;
    public float moveSpeed = 1;
    public float speedMultiplyer = 1f;
    public float rotateSpeed = 90;
    public bool rotateToGround;
    public LayerMask layerMask;

    public float maxMoveBackSpeed = 0.3f;

    protected override void Start ()
    {
        base.Start ();
    }

    public override void Act ()
    {
        base.Act ();

        if (moveDirection.y < 0)
        {
            // Backward input is slowed and written back: y of -1 becomes -0.3, and the field keeps
            // that value for later readers.
            moveDirection.y *= maxMoveBackSpeed;
        }

        if (moveDirection.magnitude > 1)
        {
            moveDirection.Normalize ();
        }

        animal.transform.Translate (Vector3.forward * moveDirection.y * moveSpeed * speedMultiplyer * refreshTime);
        animal.transform.Rotate (Vector3.up * moveDirection.x * rotateSpeed * refreshTime);
		
        if (rotateToGround)
        {
            RaycastHit hit;
            Ray ray = new Ray (animal.transform.position + Vector3.up * 0.2f, Vector3.down);
			
            if (Physics.Raycast (ray, out hit, 10, layerMask))
            {
                // Crossing the ground normal with the right vector gives a forward direction lying
                // in the slope, so LookAt with the normal as up aligns the body to ground hit
                // within 10 units below a point 0.2 above the animal.
                Vector3 rigt = Vector3.Cross (hit.normal, animal.transform.right);
                animal.transform.LookAt (animal.transform.position + rigt, hit.normal);
            }
        }
		
        // Smooths the animator's forward parameter toward the scaled input instead of snapping to
        // it.
        float moveForward = Mathf.Lerp (animal.animator.GetFloat ("moveForward"), moveDirection.y * speedMultiplyer, Time.deltaTime * 12f);
        animal.animator.SetFloat ("moveForward", moveForward);
        animal.animator.SetFloat ("rotate", moveDirection.x);
    }
}
