/*
 * Eases this object each frame toward a position offset from the target and toward a rotation
 * built from the target's and its own Euler angles.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    public LayerMask wallClipMask;

	//  cameras target
    [SerializeField] public Transform target;

    [SerializeField] float positionDamping;
    [SerializeField] float rotationDamping;

    Vector3 offset;

    void Start()
    {
        // The offset is fixed in world space from the starting placement, so target must be set
        // before Start.
        offset = transform.position - target.position;
    }

    void LateUpdate()
    {


        if (!target)
        {
            Debug.LogError("There is no target!");
            return;
        }

        Vector3 newPosition = VectorExtensions.XZ(
            target.TransformPoint(offset),
            target.position + offset);

        // A factor of deltaTime times damping closes a share of the gap each frame; damping 5 at
        // 60 fps closes about 8%.
        transform.position = Vector3.Lerp(transform.position, newPosition,
                Time.deltaTime * positionDamping); 

        Quaternion newRotation = Quaternion.Euler(
            VectorExtensions.Y(target.eulerAngles, transform.eulerAngles));

        transform.rotation = Quaternion.Lerp(transform.rotation, newRotation,
                Time.deltaTime * rotationDamping);
    }



}
