/*
 * Each frame it rotates this object around the target's position on the world up axis.
 */
using UnityEngine;

public class OrbitAround : MonoBehaviour
{
    public Transform target;
    public float rotateSpeed = 20;

    void Update()
    {
        this.transform.RotateAround(this.target.position, UnityEngine.Vector3.up, this.rotateSpeed * UnityEngine.Time.deltaTime);
    }
}
