/*
 * Holds a target Transform reference, also in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LookAt : MonoBehaviour
{
    public Transform target;
}
