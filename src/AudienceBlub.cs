/*
 * Pooled GameObject that pairs a ForwardBillboard with a ParticleSystem. BeforeBeingUse connects
 * the billboard listener. FinishObject disconnects it and restores the particle start size from
 * defaultSize before the base teardown runs.
 */
using UnityEngine;

[RequireComponent(typeof(ForwardBillboard))]
[RequireComponent(typeof(ParticleSystem))]
public class AudienceBlub : ObjectPools.PoolableObject
{
    public ForwardBillboard billboard;
    public ParticleSystem particle;

    public Vector3 defaultSize = new Vector3(1,3,1);

    public override void BeforeBeingUse()
    {
        base.BeforeBeingUse();

        billboard.ConnectListener();
    }

    public override void FinishObject()
    {
        billboard.DisconnectListener();
        // Writes defaultSize back into the start size multipliers, so a later reuse starts from it
        // even if the size was changed while in use.
        ResumeSize();
        base.FinishObject();
    }

    void OnValidate ()
    {
        // Runs only in edit mode: captures the particle's authored start size multipliers for
        // ResumeSize to restore.
        if(particle != null && !Application.isPlaying)
        {
            ParticleSystem.MainModule main = particle.main;
            defaultSize = new Vector3(main.startSizeXMultiplier, main.startSizeYMultiplier, main.startSizeZMultiplier);
        }
    }

    void ResumeSize ()
    {
        ParticleSystem.MainModule main = particle.main;
        main.startSizeXMultiplier = defaultSize.x;
        main.startSizeYMultiplier = defaultSize.y;
        main.startSizeZMultiplier = defaultSize.z;
    }

    protected override void Reset()
    {
        base.Reset();

        particle = GetComponent<ParticleSystem>();
        billboard = GetComponent<ForwardBillboard>();
        // BeforeBeingUse connects the billboard, so it must not connect itself on Awake too.
        billboard.autoConnect = false;
    }
}
