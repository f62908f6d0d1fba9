/*
 * Plays and stops gameplay particle effects by string id through ManagerParticleScript, anchoring
 * each one to a serialized transform chosen by lane index. The Init methods pass ids to InitParId
 * ahead of the play calls. Lane pass and light effects use ids with the lane number appended.
 * Button and hit effects share one id across lanes, so their stop methods take no lane. The
 * start-button particles shown by ShowBtnStartGame are destroyed five seconds later through a
 * delayed call.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayParGamePlay : MonoBehaviour
{
    /// <summary>
    /// Only element 0 is read, as the anchor for the "Fes" effect.
    /// </summary>
    public List<Transform> listTransforms;
    /// <summary>
    /// Walked in full for the "Btn" start effect, and indexed by lane for btnLane and btnLaneHit,
    /// so it needs an entry for every lane used.
    /// </summary>
    public List<Transform> listTransformsBtn;
    /// <summary>
    /// Indexed by the same lane number that is appended to the passLane id.
    /// </summary>
    public List<Transform> listTranformsLanePass;
    /// <summary>
    /// Indexed by the same lane number that is appended to the lightLane id.
    /// </summary>
    public List<Transform> listsTranformsLightLane;
    /// <summary>
    /// Indexed by lane for every tap, swipe, hold and BtnTapPar effect.
    /// </summary>
    public List<Transform> listBtnParNa;

    public void InitParticleFes()
    {
        ManagerParticleScript.InitParId("Fes", 2);
    }

    public void InitParticleLane()
    {
        // Runs six times, giving lanes 0 to 5 their own passLane and lightLane ids. The shared
        // button ids are passed to InitParId on every pass.
        for (int i = 0; i < 6; i++)
        {
            ManagerParticleScript.InitParId("passLane" + i, 1);
            ManagerParticleScript.InitParId("lightLane" + i, 1);
            ManagerParticleScript.InitParId("btnLane", 1);
            ManagerParticleScript.InitParId("btnLaneHit", 1);
            ManagerParticleScript.InitParId("btnTap", 1);
            ManagerParticleScript.InitParId("btnSwipeLeft", 1);
            ManagerParticleScript.InitParId("btnSwipeRight", 1);
            ManagerParticleScript.InitParId("btnHold", 1);

            ManagerParticleScript.InitParId("btnTapDual", 1);
            ManagerParticleScript.InitParId("btnSwipeLeftDual", 1);
            ManagerParticleScript.InitParId("btnSwipeRightDual", 1);
            ManagerParticleScript.InitParId("btnHoldDual", 1);

            ManagerParticleScript.InitParId("BtnTapPar", 1);
        }
    }

    public void PlayFestivalParticle()
    {
        ManagerParticleScript.PlayParticle("Fes", listTransforms[0], 1, 0, false, false);
    }

    public void StopFestivalParticle()
    {
        ManagerParticleScript.StopParticle("Fes");
    }

    public void ShowBtnStartGame()
    {
        for (int i = 0; i < listTransformsBtn.Count; i++)
        {
            ManagerParticleScript.PlayParticle("Btn", listTransformsBtn[i], 1, 0, false, false);
        }

        // Invoke finds the method by its name string, so this must match DestoryBtnPar exactly as
        // spelled.
        Invoke("DestoryBtnPar", 5);
    }

    public void PlayParPassLane(int _index)
    {
        // _index picks both the id suffix and the list entry. For example, lane 2 plays passLane2
        // at listTranformsLanePass[2] and lightLane2 at listsTranformsLightLane[2].
        ManagerParticleScript.PlayParticle("passLane" + _index, listTranformsLanePass[_index], 1, 0, false, false);
        ManagerParticleScript.PlayParticle("lightLane" + _index, listsTranformsLightLane[_index], 1, 0, false, false);
        ManagerParticleScript.PlayParticle("btnLane", listTransformsBtn[_index], 1, 0, false, false);
    }

    public void playParBtnPassiveHit(int _index)
    {
        ManagerParticleScript.PlayParticle("btnLaneHit", listTransformsBtn[_index], 1, 0, false, false);
    }

    public void StopPassLane(int _index)
    {
        ManagerParticleScript.StopParticle("passLane" + _index);
        ManagerParticleScript.StopParticle("lightLane" + _index);
        // btnLane carries no lane suffix, so this call names the same id whatever _index is.
        ManagerParticleScript.StopParticle("btnLane");
    }

    public void PlayParBtn(int _lane)
    {
        // Like the tap, swipe and auto-hold effects, this passes true as the fifth argument.
        // PlayParHitHold and PlayParHitHoldDual pass false.
        ManagerParticleScript.PlayParticle("BtnTapPar", listBtnParNa[_lane], 1, 0, true, false);
    }

    public void PlayParHitTapNote(int _lane)
    {
        ManagerParticleScript.PlayParticle("btnTap", listBtnParNa[_lane], 1, 0, true, false);
    }

    public void PlayParHitTapNoteDual(int _lane)
    {
        ManagerParticleScript.PlayParticle("btnTapDual", listBtnParNa[_lane], 1, 0, true, false);
    }

    public void StopParHitTapNote()
    {
        ManagerParticleScript.StopParticle("btnTap");
    }

    public void StopParHitTapNoteDual()
    {
        ManagerParticleScript.StopParticle("btnTapDual");
    }

    public void PlayParHitSwipeLeft(int _lane)
    {
        ManagerParticleScript.PlayParticle("btnSwipeLeft", listBtnParNa[_lane], 1, 0, true, false);
    }

    public void PlayParHitSwipeLeftDual(int _lane)
    {
        ManagerParticleScript.PlayParticle("btnSwipeLeftDual", listBtnParNa[_lane], 1, 0, true, false);
    }

    public void StopParSwipeLeft()
    {
        ManagerParticleScript.StopParticle("btnSwipeLeft");
    }

    public void StopParSwipeLeftDual()
    {
        ManagerParticleScript.StopParticle("btnSwipeLeftDual");
    }

    public void PlayParHitSwipeRight(int _lane)
    {
        ManagerParticleScript.PlayParticle("btnSwipeRight", listBtnParNa[_lane], 1, 0, true, false);
    }

    public void PlayParHitSwipeRightDual(int _lane)
    {
        ManagerParticleScript.PlayParticle("btnSwipeRightDual", listBtnParNa[_lane], 1, 0, true, false);
    }

    public void StopParSwipeRight()
    {
        ManagerParticleScript.StopParticle("btnSwipeRight");
    }

    public void StopParSwipeRightDual()
    {
        ManagerParticleScript.StopParticle("btnSwipeRightDual");
    }

    public void PlayParHitHold(int _lane)
    {
        ManagerParticleScript.PlayParticle("btnHold", listBtnParNa[_lane], 1, 0, false, false);
    }

    public void PlayParHoldAuto(int _lane)
    {
        ManagerParticleScript.PlayParticle("btnHoldAuto", listBtnParNa[_lane], 1, 0, true, false);
    }

    public void PlayParHoldAutoDual(int _lane)
    {
        ManagerParticleScript.PlayParticle("btnHoldAutoDual", listBtnParNa[_lane], 1, 0, true, false);
    }

    public void StopParHoldAuto()
    {
        ManagerParticleScript.StopParticle("btnHoldAuto");
    }

    public void StopParHoldAutoDual()
    {
        ManagerParticleScript.StopParticle("btnHoldAutoDual");
    }

    public void PlayParHitHoldDual(int _lane)
    {
        ManagerParticleScript.PlayParticle("btnHoldDual", listBtnParNa[_lane], 1, 0, false, false);
    }

    public void StopParHold()
    {
        ManagerParticleScript.StopParticle("btnHold");
    }

    public void StopParHoldDual()
    {
        ManagerParticleScript.StopParticle("btnHoldDual");
    }

    /// <summary>
    /// Reached only through the Invoke in ShowBtnStartGame. It removes the "Btn" particles by id.
    /// </summary>
    private void DestoryBtnPar()
    {
        ManagerParticleScript.DestroyPar("Btn");
    }
}
