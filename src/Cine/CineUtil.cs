/*
 * Binds Cinemachine virtual cameras into a Timeline asset by reading the number after "CM vcam" in
 * a name and treating it as a 1-based camera index. The asset-level ApplyCameraToShot walks every
 * output binding and hands each one to the binding-level overload. That overload sets the
 * VirtualCamera default value of every CinemachineShot clip on a Cinemachine track.
 * ApplyCineAnimator instead binds the chosen camera's Animator to the track's source object.
 * Indexes past the end of the array are clamped to the last camera.
 */
using Cinemachine;
using Cinemachine.Timeline;
using System.Linq;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Cine
{
    public class CineUtil
    {
        public delegate int GetCameraIndexByDisplayName(string clipName);
        /// <summary>
        /// Prefix that marks Cinemachine stream and clip names; GetIndexByDisplayName parses
        /// whatever follows it.
        /// </summary>
        public static readonly string CINE_NAME_PATTERN = "CM vcam";

        public static string CINE_NAME_FORMAT
        {
            get => CINE_NAME_PATTERN + "{0}";
        }

        /// <summary>
        /// Cinemachine向けのトラックか判定
        /// </summary>
        public static bool IsCineAnimator(PlayableBinding bind)
        {
            return bind.streamName.StartsWith(CINE_NAME_PATTERN);
        }

        /// <summary>
        /// Cinemachine向けのトラックに対して、指定のカメラをバインド
        /// </summary>
        public static void ApplyCineAnimator(PlayableDirector director, PlayableBinding bind, params CinemachineVirtualCameraBase[] cameras)
        {
            // Example: "CM vcam3" gives index 2, so with only two cameras the Min clamp picks
            // cameras[1]. At least one camera is expected, because an empty array makes the clamp
            // -1.
            int index = GetIndexByDisplayName(bind.streamName);
            director.SetGenericBinding(
                bind.sourceObject,
                cameras[Mathf.Min(index, cameras.Length - 1)]
                .GetComponent<Animator>()
                );
        }

        /// <summary>
        /// タイムライン用アセットに入っているCinemachineトラックにカメラをあてる
        /// CM vcamの後に数字を入れて対象を判定して入れ替える
        /// 数字が無い場合は全て先頭のカメラが適用される
        /// </summary>
        public static void ApplyCameraToShot(PlayableDirector director, TimelineAsset asset, params CinemachineVirtualCameraBase[] cameras)
        {
            foreach (var bind in asset.outputs)
            {
                // Bindings whose source is not a CinemachineTrack return false from the overload
                // and are left untouched.
                ApplyCameraToShot(bind, GetIndexByDisplayName, cameras);
            }
        }

        /// <summary>
        /// clipName内に含まれるCM vcamの数字を配列の添字とみなして返す
        /// 該当しない場合は0
        /// </summary>
        public static int GetIndexByDisplayName(string displayName)
        {
            int number;
            // Names no longer than the prefix, or whose remainder does not parse as an int, map to
            // the first camera. For example, "CM vcam" and "CM vcamA" both give 0.
            if (displayName.Length <= CINE_NAME_PATTERN.Length
                || !int.TryParse(displayName.Substring(CINE_NAME_PATTERN.Length), out number))
                return 0;
            // Converts the 1-based suffix to an array index, with a floor at 0: "CM vcam1" gives
            // 0, "CM vcam0" gives 0 and "CM vcam-2" gives 0.
            return Mathf.Max(0, number - 1);
        }

        public static bool ApplyCameraToShot(PlayableBinding bind, GetCameraIndexByDisplayName getIndex, params CinemachineVirtualCameraBase[] cameras)
        {
            bool applied = false;
            var track = bind.sourceObject as CinemachineTrack;
            // A binding that is not a Cinemachine track is reported as not applied.
            if (track == null) return false;
            foreach (var trackClip in track.GetClips())
            {
                var shot = trackClip.asset as CinemachineShot;
                if (shot != null)
                {
                    // 対象クリップ名で添え字を判定する
                    int index = getIndex(trackClip.displayName);
                    shot.VirtualCamera.defaultValue = cameras[Mathf.Min(index, cameras.Length - 1)];
                    applied = true;
                }
            }
            // True when at least one shot clip on the track received a camera, and false for a
            // track with no shot clips.
            return applied;

        }
    }
}
