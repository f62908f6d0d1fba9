/*
 * Maps the character's focus parts (head, body) to rig transforms, keeps the hand and foot
 * transforms, and manages the DynamicBone components on the rig. Editor context-menu actions fill
 * these references by searching the hierarchy for bone names, and they create, find, remove,
 * enable or disable the dynamic bones. Reset runs the body search first and then bone generation.
 * The serialized _bodyPaths array is the stored form of the part mapping. BodyPaths turns it into
 * a dictionary on first access and caches it, so later edits to the array do not reach an already
 * built dictionary. OnValidate pushes updateRate and updateMode into every listed bone.
 */
using System;
using System.Collections.Generic;
using Util;
using StageTimeline;

public class CharacterPartProvider : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Matched with Contains, so the leading space needs some text before it; "Bip001 Head"
    /// matches, a bare "Head" does not. The first match found in the traversal wins.
    /// </summary>
    private static readonly string HEAD_PART_NAME = " Head";
    private static readonly string BODY_PART_NAME = " Spine2";

    [UnityEngine.SerializeField]
    private PartObjectPair[] _bodyPaths;

    [System.Serializable]
    public struct PartObjectPair
    {
        public FocusCharacterPart part;
        public UnityEngine.Transform partObject;
    }

    /// <summary>
    /// Lazily built copy of _bodyPaths, keyed by part; it is never rebuilt once created.
    /// </summary>
    private System.Collections.Generic.Dictionary<StageTimeline.FocusCharacterPart, UnityEngine.Transform> _bodyDicPaths;

    public System.Collections.Generic.Dictionary<StageTimeline.FocusCharacterPart, UnityEngine.Transform> BodyPaths
    {
        get
        {
            // Built once from _bodyPaths. A part listed twice makes Dictionary.Add throw, and a
            // null _bodyPaths makes the foreach throw.
            if (this._bodyDicPaths == null)
            {
                this._bodyDicPaths = new Dictionary<StageTimeline.FocusCharacterPart, UnityEngine.Transform>();
                foreach (PartObjectPair pair in this._bodyPaths)
                {
                    this._bodyDicPaths.Add(pair.part, pair.partObject);
                }
            }
            return _bodyDicPaths;
        }
    }

    /// <summary>
    /// Limb transforms are assigned by SearchBodyPart from exact bone names; they are not part of
    /// BodyPaths.
    /// </summary>
    public UnityEngine.Transform leftFoot;
    public UnityEngine.Transform rightFoot;
    public UnityEngine.Transform leftHand;
    public UnityEngine.Transform rightHand;

    /// <summary>
    /// Copied into each DynamicBone by OnValidate, so an inspector edit takes effect on every
    /// listed bone at once.
    /// </summary>
    [UnityEngine.HeaderAttribute("Dynamic Bone")]
    [UnityEngine.Range(1f, 60f)]
    public float updateRate = 60;
    public DynamicBone.UpdateMode updateMode;

    [UnityEngine.SerializeField]
    private DynamicBone[] dynamicBones;

    [UnityEngine.HeaderAttribute("Editor Only")]
    [UnityEngine.SerializeField]
    private float gizmosSize = 5;

    /// <summary>
    /// Unity calls this in the editor when a serialized value changes; an empty or null bone list
    /// is skipped.
    /// </summary>
    private void OnValidate()
    {
        if (dynamicBones != null && dynamicBones.Length > 0)
        {
            Array.ForEach(dynamicBones, (db) =>
            {
                db.m_UpdateRate = updateRate;
                db.m_UpdateMode = updateMode;
            });
        }
    }

    /// <summary>
    /// Throws KeyNotFoundException when the part has no entry, for example when SearchBodyPart
    /// found no head.
    /// </summary>
    public UnityEngine.Transform GetPart(FocusCharacterPart part)
    {
        return BodyPaths[part];
    }

    [UnityEngine.ContextMenu("Create dynamic bone")]
    public void GenerateDynamicBone()
    {
        string[] targetBoneNames = new string[]
        {
            "Bip001 Pelvis",
            "Bip001 Head"
        };

        List<DynamicBone> createdTarget = new List<DynamicBone>();
        // The callback returns true once as many bones as target names have been collected, and
        // the traversal helper is given that result.
        TransformUtil.IterateEachDeepChild(transform, (t) =>
        {
            // An existing DynamicBone on the pelvis is reused rather than duplicated. It is rooted
            // at the pelvis itself.
            if (t.name.Equals(targetBoneNames[0]))
            {
                DynamicBone dynamicBone = t.gameObject.GetComponent<DynamicBone>();
                if (dynamicBone == null)
                {
                    dynamicBone = t.gameObject.AddComponent<DynamicBone>();
                }
                dynamicBone.m_Root = t;
                // The exclusion list is replaced, not appended to, so running the menu again
                // leaves only the first direct child named "Bip001 Spine" excluded.
                dynamicBone.m_Exclusions = new List<UnityEngine.Transform>();
                for (int i = 0; i < t.childCount; i++)
                {
                    UnityEngine.Transform tx = t.GetChild(i);
                    if (tx.name.Equals("Bip001 Spine"))
                    {
                        dynamicBone.m_Exclusions.Add(tx);
                        break;
                    }
                }
                createdTarget.Add(dynamicBone);
            }
            else if (t.name.Equals(targetBoneNames[1]))
            {
                DynamicBone dynamicBone = t.gameObject.GetComponent<DynamicBone>();
                if (dynamicBone == null)
                {
                    dynamicBone = t.gameObject.AddComponent<DynamicBone>();
                }
                dynamicBone.m_Root = t;
                createdTarget.Add(dynamicBone);
            }
            return createdTarget.Count == targetBoneNames.Length;
        });
        // Replaces the serialized list with just the bones handled in this pass; bones elsewhere
        // in the hierarchy drop out of it.
        dynamicBones = createdTarget.ToArray();
        string dbNames = string.Join(", ", Array.ConvertAll(createdTarget.ToArray(), (g) => g.name));
        UnityEngine.Debug.Log($"Create dynamic bone for {createdTarget.Count} targets => [{dbNames}]");
    }

    [UnityEngine.ContextMenu("Remove dynamic bone")]
    public void RemoveDynamicBone()
    {
        int count = 0;
        // Removal stops after two components, so any further DynamicBone deeper in the traversal
        // is left in place, but the list below is still emptied.
        int all = 2;
        TransformUtil.IterateEachDeepChild(transform, (t) =>
        {
            var dynamicBone = t.GetComponent<DynamicBone>();
            if (dynamicBone != null)
            {
                // DestroyImmediate removes the component at once, which also works in edit mode
                // where these menu actions run.
                DestroyImmediate(dynamicBone);
                count++;
            }
            return count == all;
        });
        dynamicBones = new DynamicBone[0];
        UnityEngine.Debug.Log($"Remove {count} dynamic bone from {gameObject.name}");
    }

    [UnityEngine.ContextMenu("Find Dynamic bone")]
    public void FindDynamicBone()
    {
        // Picks up DynamicBones on this object and its children; components on inactive objects
        // are not included with the default overload.
        dynamicBones = transform.GetComponentsInChildren<DynamicBone>();
    }

    [UnityEngine.ContextMenu("Enable Dynamic bone")]
    public void EnabledDynamicBone()
    {
        // A null list would make Array.ForEach throw, so nothing is toggled before a find or
        // generate has filled it.
        if (dynamicBones == null) return;
        Array.ForEach(dynamicBones, (db) =>
       {
           db.enabled = true;
       });
    }

    [UnityEngine.ContextMenu("Disable Dynamic bone")]
    public void DisableDynamicBone()
    {
        if (dynamicBones == null) return;
        Array.ForEach(dynamicBones, (db) =>
        {
            db.enabled = false;
        });
    }

    [UnityEngine.ContextMenu("Search body path")]
    public void SearchBodyPart()
    {
        string rightFootName = "Bip001 R Foot";
        string leftFootName = "Bip001 L Foot";
        string leftHandName = "Bip001 L Hand";
        string rightHandName = "Bip001 R Hand";
        // One pending match per FocusCharacterPart member plus the four limbs. Each hit decrements
        // it, and the search reports done at zero.
        int remainSearch = Enum.GetValues(typeof(FocusCharacterPart)).Length + 4;
        Dictionary<FocusCharacterPart, UnityEngine.Transform> findPaths = new Dictionary<FocusCharacterPart, UnityEngine.Transform>();
        TransformUtil.IterateEachDeepChild(transform, t =>
       {
           // In this else-if chain each transform satisfies at most one branch. Head and body keep
           // their first match through the ContainsKey guard. Limb names use exact Equals with no
           // guard, so a repeated limb name overwrites the field and decrements the counter again.
           if (!findPaths.ContainsKey(FocusCharacterPart.Head) && t.name.Contains(HEAD_PART_NAME))
           {
               findPaths.Add(FocusCharacterPart.Head, t);
               remainSearch--;
           }
           else if (!findPaths.ContainsKey(FocusCharacterPart.Body) && t.name.Contains(BODY_PART_NAME))
           {
               findPaths.Add(FocusCharacterPart.Body, t);
               remainSearch--;
           }
           else if (t.name.Equals(rightFootName))
           {
               this.rightFoot = t;
               remainSearch--;
           }
           else if (t.name.Equals(leftFootName))
           {
               this.leftFoot = t;
               remainSearch--;
           }
           else if (t.name.Equals(leftHandName))
           {
               this.leftHand = t;
               remainSearch--;
           }
           else if (t.name.Equals(rightHandName))
           {
               this.rightHand = t;
               remainSearch--;
           }
           return remainSearch == 0;
       });
        // Only parts that were found get an entry, so a missing head or body is simply absent and
        // GetPart will throw for it.
        this._bodyPaths = new PartObjectPair[findPaths.Count];
        int i = 0;
        foreach (KeyValuePair<FocusCharacterPart, UnityEngine.Transform> e in findPaths)
        {
            this._bodyPaths[i++] = new PartObjectPair()
            {
                part = e.Key,
                partObject = e.Value
            };
        }
    }

    /// <summary>
    /// Unity calls Reset when the component is added or reset. Searching first sets up the part
    /// references before the dynamic bones are created on the pelvis and head.
    /// </summary>
    private void Reset()
    {
        SearchBodyPart();
        GenerateDynamicBone();
    }

    /// <summary>
    /// Draws a yellow wire sphere of gizmosSize at each mapped part while the object is selected.
    /// Null transforms are skipped.
    /// </summary>
    private void OnDrawGizmosSelected()
    {
        if (this._bodyPaths == null) return;
        UnityEngine.Color defaultColor = UnityEngine.Gizmos.color;
        UnityEngine.Gizmos.color = UnityEngine.Color.yellow;
        foreach (PartObjectPair part in this._bodyPaths)
        {
            if (part.partObject != null)
            {
                UnityEngine.Gizmos.DrawWireSphere(part.partObject.position, this.gizmosSize);
            }
        }
    }
}
