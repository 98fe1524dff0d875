/*
 * SelectionBase makes Scene-view clicks on child objects select this object instead.
 */
using UnityEngine;

[SelectionBase]
public class SelectBase : MonoBehaviour
{
}
