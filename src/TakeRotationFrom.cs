/*
 * Rolls this object around Z by the negative of RotationSnatcher's local yaw; a 30° yaw gives
 * −30°.
 */
using UnityEngine;

public class TakeRotationFrom : MonoBehaviour
{
    public Transform RotationSnatcher;

    private Vector3 _targetRotation;


    public void UpdateRotation()
    {
        _targetRotation = new Vector3(0, 0, -RotationSnatcher.localRotation.eulerAngles.y);
        transform.rotation = Quaternion.Euler(_targetRotation);
    }
}
