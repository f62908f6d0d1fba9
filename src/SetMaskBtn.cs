/*
 * Routes hit feedback for a lane to particle effects. Each PlayParticle overload picks the
 * PlayParGamePlay effect for the input type and whether the note is dual. The input-type overload
 * also passes the input to the lane's PointNoteA, and SetMask forwards a mask flag to that same
 * point.
 */
using System.Collections.Generic;
using UnityEngine;

public class SetMaskBtn : MonoBehaviour
{
    public List<PointNoteA> listPointNote;
    public List<LineNote> listLineNote;
    public List<GameObject> listAnim;
    public PlayParGamePlay PlayParticleBtn;

    /// <summary>
    /// Swipes, hold starts and ongoing holds each choose a dual or single effect; any other input
    /// value plays no effect here but still reaches the lane point below.
    /// </summary>
    public void PlayParticle(int _lanePoint,ControllerbtnCanvas.eTypeInput _typeInput, bool _isDual)
    {
        switch (_typeInput)
        {
            case ControllerbtnCanvas.eTypeInput.swipeL:
                if (_isDual)
                {
                    PlayParticleBtn.PlayParHitSwipeLeftDual(_lanePoint);
                }
                else
                {
                    PlayParticleBtn.PlayParHitSwipeLeft(_lanePoint);
                }
                break;
            case ControllerbtnCanvas.eTypeInput.swipeR:
                if (_isDual)
                {
                    PlayParticleBtn.PlayParHitSwipeRightDual(_lanePoint);
                }
                else
                {
                    PlayParticleBtn.PlayParHitSwipeRight(_lanePoint);
                }
                break;
            case ControllerbtnCanvas.eTypeInput.holdFirst:
                if (_isDual)
                {
                    PlayParticleBtn.PlayParHitHoldDual(_lanePoint);
                }
                else
                {
                    PlayParticleBtn.PlayParHitHold(_lanePoint);
                }
                break;
            case ControllerbtnCanvas.eTypeInput.hold:
                if (_isDual)
                {
                    PlayParticleBtn.PlayParHoldAutoDual(_lanePoint);
                }
                else
                {
                    PlayParticleBtn.PlayParHoldAuto(_lanePoint);
                }
                break;
            case ControllerbtnCanvas.eTypeInput.exitHold:
                // Both hold effects stop whatever the value of _isDual.
                PlayParticleBtn.StopParHoldDual();
                PlayParticleBtn.StopParHold();
                break;
        }
        // _lanePoint must be a valid index into listPointNote, for every input type.
        listPointNote[_lanePoint].PlayticlePlay(_typeInput);
    }

    /// <summary>
    /// Tap overload: it plays only the tap effect and does not touch the lane's PointNoteA.
    /// </summary>
    public void PlayParticle(int _lane, bool _isDual)
    {
        if(_isDual)
        {
            PlayParticleBtn.PlayParHitTapNoteDual(_lane);
        }
        else
        {
            PlayParticleBtn.PlayParHitTapNote(_lane);
        }
    }

    public void PlayParBtnNa(int _lane )
    {
        PlayParticleBtn.PlayParBtn(_lane);
    }


    /// <summary>
    /// _lanePoint must be a valid index into listPointNote.
    /// </summary>
    public void SetMask(int _lanePoint, bool _isMask)
    {
        listPointNote[_lanePoint].SetMask(_isMask);
    }
}
