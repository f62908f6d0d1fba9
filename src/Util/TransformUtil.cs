/*
 * Walks Transform hierarchies depth first and multiplies local scales up to the root.
 */
using System;
using UnityEngine;

namespace Util
{
    public class TransformUtil
    {

        /// <summary>
        /// Visits descendants in pre-order, never root itself, and returns true as soon as onRead
        /// returns true, which stops the walk. A null or childless root gives false.
        /// </summary>
        static public bool IterateEachDeepChild(Transform root, Predicate<Transform> onRead)
        {
            if (root == null || root.childCount == 0)
                return false;

            for (int i = 0; i < root.childCount; ++i)
            {
                var child = root.GetChild(i);
                if (onRead(child) || IterateEachDeepChild(child, onRead))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns the first pre-order descendant that matches, so a deep match under the first
        /// child wins over a direct match on the second; root is never tested.
        /// </summary>
        static public Transform DeepFindChild(Transform root, Predicate<Transform> matcher)
        {
            if (root == null || root.childCount == 0)
                return null;

            for (int i = 0; i < root.childCount; ++i)
            {
                var child = root.GetChild(i);
                if (matcher(child))
                {
                    return child;
                }
                var found = DeepFindChild(child, matcher);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the component-wise product of localScale from target up to the root, with
        /// rotation not taken into account. For example, parent (2,2,2) and child (0.5,1,3) give
        /// (1,2,6).
        /// </summary>
        public static Vector3 GlobalSizeOf(Transform target)
        {
            if (target.parent == null)
            {
                return target.localScale; // root
            }
            else
            {
                Vector3 local = GlobalSizeOf(target.parent);
                return new Vector3(target.localScale.x * local.x, 
                                    target.localScale.y * local.y,
                                    target.localScale.z * local.z);
            }
        }
    }

}
