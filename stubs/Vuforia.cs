// Stand-in for Vuforia's trackable (pre-10 API): the AR camera is a device, so a target is found or
// lost only when someone reports it: ReportStatus (e.g. `call TrackableBehaviour ReportStatus TRACKED`,
// or NO_POSE for lost) passes the change to the registered handlers.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
    public interface ITrackableEventHandler
    {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }

    public class TrackableBehaviour : MonoBehaviour
    {
        public enum Status { NO_POSE, LIMITED, DETECTED, TRACKED, EXTENDED_TRACKED }
        readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();
        Status status = Status.NO_POSE;

        public void RegisterTrackableEventHandler(ITrackableEventHandler handler) { if (!handlers.Contains(handler)) handlers.Add(handler); }
        public bool UnregisterTrackableEventHandler(ITrackableEventHandler handler) { return handlers.Remove(handler); }

        /// <summary>Test and start hook: the camera reports the target in a new state.</summary>
        public void ReportStatus(Status newStatus)
        {
            Status previous = status;
            status = newStatus;
            foreach (ITrackableEventHandler h in handlers.ToArray())
                Engine.Guard(() => { h.OnTrackableStateChanged(previous, newStatus); return null; });
        }
    }
}
