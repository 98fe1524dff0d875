/*
 * Each LateUpdate turns this object toward Target, then lets an optional TakeRotationFrom copy the
 * result. It turns either instantly with LookAt or, when smooth, by slerping toward a horizontal
 * look direction.
 */
using UnityEngine;

public class RotateTowardsDestination : MonoBehaviour
{

    public Transform Target;

    public TakeRotationFrom ArrowFrom;

    public bool smooth = true;

    public float damping = 6.0f;

    void Start()
    {

    }

    void LateUpdate()
    {
        if (Target != null)
        {
            if (smooth)
            {
                Vector3 direction = Target.position - transform.position;
                // Zeroing y keeps the smoothed turn level; the LookAt branch does not flatten and
                // can pitch.
                direction.y = 0;
                Quaternion rotation = Quaternion.LookRotation(direction);
                // The slerp fraction is Time.deltaTime * damping; for example, 0.016 * 6 ≈ 0.1 of
                // the remaining angle each frame.
                transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
            }

            else
            {
                transform.LookAt(Target);
            }

            if (ArrowFrom)
            {
                ArrowFrom.UpdateRotation();
            }
        }
    }
}
