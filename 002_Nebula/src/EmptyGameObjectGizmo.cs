/*
 * Marks an otherwise invisible object with a blue sphere gizmo of radius 0.3.
 */
using UnityEngine;

public class EmptyGameObjectGizmo : MonoBehaviour
{
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawSphere(transform.position, 0.3f);
    }
}
