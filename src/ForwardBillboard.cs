/*
 * Keeps this object facing the camera by hooking UpdateFacing into BillboardCamera's change
 * callback on Awake when autoConnect is set, and unhooking it on destroy.
 */
using UnityEngine;

public class ForwardBillboard : MonoBehaviour
{
    public bool autoConnect = true;

    private void Awake()
    {
        if (autoConnect)
            ConnectListener();
    }

    private void OnDestroy()
    {
        DisconnectListener();
    }

    public void ConnectListener()
    {
        BillboardCamera.Instance.onTransformChanged += UpdateFacing;
    }

    public void DisconnectListener()
    {
        // Instance is null when there is no main camera, so this check avoids a null dereference
        // while unhooking.
        if (BillboardCamera.Instance != null)
            BillboardCamera.Instance.onTransformChanged -= UpdateFacing;
    }

    private void UpdateFacing(Transform lookAt)
    {
        transform.LookAt(lookAt, transform.up);
    }
}
