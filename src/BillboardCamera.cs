/*
 * Lazily adds one BillboardCamera to the main camera and, on each physics step in which that
 * camera's transform changed, passes the transform to subscribers.
 */
using System;
using UnityEngine;

public class BillboardCamera : MonoBehaviour
{
    static BillboardCamera instance;

    public static BillboardCamera Instance
    {
        get
        {
            if (instance == null && Camera.main != null)
            {
                instance = Camera.main.gameObject.AddComponent<BillboardCamera>();
            }
            return instance;
        }
    }

    public Action<Transform> onTransformChanged;

    private void FixedUpdate()
    {
        if (transform.hasChanged && onTransformChanged != null)
        {
            onTransformChanged(transform);
            // Clearing the flag after notifying makes listeners fire once per movement rather than
            // every step.
            transform.hasChanged = false;
        }
    }
}
