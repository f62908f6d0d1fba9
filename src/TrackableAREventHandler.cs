/*
 * Registers with the TrackableBehaviour on the same object in Start and unregisters in OnDestroy,
 * in each case only if that component exists. DETECTED, TRACKED and EXTENDED_TRACKED count as
 * found. Every other status counts as lost, including the change from TRACKED to NO_POSE, since
 * both remaining branches call OnTrackingLost.
 */
using UnityEngine;
using Vuforia;


/// <summary>
/// Forwards Vuforia trackable state to OnTrackingFound and OnTrackingLost: a found target shows
/// wrldAR's model and places it, a lost one hides it.
/// </summary>
public class TrackableAREventHandler : MonoBehaviour, ITrackableEventHandler
{

    #region MEMBER_VARIABLES

    protected TrackableBehaviour mTrackableBehaviour;
   

    #endregion // MEMBER_VARIABLES

    /// <summary>
    /// Both tracking handlers use this and its parentModel without a null check, so it has to be
    /// assigned.
    /// </summary>
    public PageARMember wrldAR;
    #region UNTIY_MONOBEHAVIOUR_METHODS

    protected virtual void Start()
    {
        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }

    }

    protected virtual void OnDestroy()
    {
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.UnregisterTrackableEventHandler(this);
        }
    }

    #endregion // UNTIY_MONOBEHAVIOUR_METHODS



    public void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus)
    {
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
                    newStatus == TrackableBehaviour.Status.TRACKED ||
                    newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
        {
            OnTrackingFound();
            
        }
        else if (previousStatus == TrackableBehaviour.Status.TRACKED &&
                    newStatus == TrackableBehaviour.Status.NO_POSE)
        {
            OnTrackingLost();
        }
        else
        {
            OnTrackingLost();
        }
    }

    #region PROTECTED_METHODS

    protected virtual void OnTrackingFound()
    {
        wrldAR.parentModel.SetActive(true);
        // The model is made active before HandleOnPlaceModel receives this tracked object's
        // GameObject.
        wrldAR.HandleOnPlaceModel(gameObject);
    }
    protected virtual void OnTrackingLost()
    {
        // Only hides the model; nothing set by HandleOnPlaceModel is undone here.
        wrldAR.parentModel.SetActive(false);
    }

    #endregion // PROTECTED_METHODS
}
