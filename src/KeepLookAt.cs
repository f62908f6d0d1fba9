/*
 * Turns this object to face target, using up as the up hint. Outside play mode it runs from Update
 * in the editor; in play mode it runs from FixedUpdate, so the two paths never both run.
 */
using UnityEngine;

/// <summary>
/// A Transform will keep look target
/// </summary>
[ExecuteInEditMode]
public class KeepLookAt : MonoBehaviour
{
    public Transform target;
    public Vector3 up = Vector3.up;

    void Update()
    {
        if (!Application.isPlaying)
        {
            UpdateLookAt();
        }

    }
    void FixedUpdate()
    {
        if (Application.isPlaying)
        {
            UpdateLookAt();
        }
    }

    void UpdateLookAt()
    {
        if (target != null)
        {
            this.transform.LookAt(target, up);
        }
    }

    void OnDrawGizmosSelected()
    {
        Color temp = Gizmos.color;
        Gizmos.DrawLine(transform.position, transform.position + up);
        if (target != null)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawLine(transform.position, target.position);
        }
        // Restores the earlier gizmo colour so later gizmo drawing isn't left red.
        Gizmos.color = temp;
    }
}
