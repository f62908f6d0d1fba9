/*
 * Pooled shadow that scales a Projector through a single Size value. Field of view and far clip
 * grow linearly with size, using per-unit ratios. When the object finishes, it can reset to size 1
 * before handing control to the pool base.
 */
using ObjectPools;
using UnityEngine;

public class ShadowProjector : PoolableObject
{
    [SerializeField]
    private float FOVPerSize = 60;
    public float farPerSize = 10;
    [SerializeField]
    private Projector projector;
    public bool resetSizeOnFinish = true;

    public float Size
    {
        // With FOVPerSize 60, a 90° field of view reads as 1.5. Setting 2 gives 120° and a far
        // clip of 20.
        get { return this.projector.fieldOfView / this.FOVPerSize; }
        set
        {
            this.projector.fieldOfView = value * FOVPerSize;
            this.projector.farClipPlane = value * farPerSize;
        }
    }

    [ContextMenu("Setup Size")]
    private void SetupSize()
    {
        if (projector != null)
        {
            // Takes the projector's current field of view as the per-size ratio, so the present
            // look becomes size 1.
            FOVPerSize = projector.fieldOfView;
        }
    }

    public override void FinishObject()
    {
        if (resetSizeOnFinish)
        {
            this.Size = 1;
        }
        base.FinishObject();
    }

    protected override void Reset()
    {
        this.projector = base.GetComponentInChildren<UnityEngine.Projector>();
        if (this.projector != null)
        {
            this.FOVPerSize = this.projector.fieldOfView;
        }
        base.Reset();
    }
}
