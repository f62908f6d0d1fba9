/*
 * Shadow spawner that places a pooled shadow object under each foot and moves it there every
 * frame. Awake makes a copy of the material, so opacity edits touch only the copy. OnCharacterSet
 * takes two shadows per character from the pool and records both feet. LateUpdate, while active,
 * casts a ray down from above each foot onto contactLayer and moves the matching shadow to the hit
 * point. Light modes show or hide the shadow objects and set their alpha.
 */
using ObjectPools;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StageTimeline.Light
{
    public class StageShadowMovingControl : BaseShadowSpawner, ILightResetControl
    {
        [Header("Performance Test")]
        public bool offline = false;

        [Header("Shadow")]
        [SerializeField]
        BasePoolPrefab shadow;
        [SerializeField, Range(0, 10)]
        float m_size = 1;
        public Vector3 size { get { return m_size * Vector3.one; } }
        public Material material;
        /// <summary>
        /// Private copy of material, given to every shadow of this spawner. Opacity changes are
        /// written here.
        /// </summary>
        Material bakeMaterial;
        [SerializeField]
        int prepareCount = 6;

        [Header("Offset")]
        [SerializeField]
        float rayYOffset = 1;
        [SerializeField]
        float contactYOffset;
        [SerializeField]
        float castDistance = 100;
        Vector3 bakeYUP;
        [Header("Opacity"), Range(0, 1)]
        public float normalOpacity = 0.5f;
        [Range(0, 1)]
        public float softOpacity = 0.025f;
        [Range(0, 1)]
        public float darkOpacity = 0.01f;
        private float opacity
        {
            get
            {
                return bakeMaterial.GetColor("_Color").a;
            }
            set
            {
                var col = bakeMaterial.GetColor("_Color");
                col.a = value;
                bakeMaterial.SetColor("_Color", col);
            }
        }
        bool isActive;

        Transform[] lookdownPoints = new Transform[0];
        List<ShadowPlane> shadows = new List<ShadowPlane>();

        /// <summary>
        /// Editor reset: sets contactLayer here, then the base sets shadowMode and the same layer
        /// mask again.
        /// </summary>
        protected override void Reset()
        {
            contactLayer = LayerMask.GetMask("StandArea");
            base.Reset();
        }
        void Awake()
        {
            // The ray start offset is fixed here. Later changes to rayYOffset alter the ray length
            // but not where the ray starts.
            bakeYUP = Vector3.up * rayYOffset;
            bakeMaterial = new Material(material);
            // Alpha comes from normalOpacity, so shadows begin at Normal strength.
            var bakeColor = new Color(material.color.r, material.color.g, material.color.b, normalOpacity);
            bakeMaterial.SetColor("_Color", bakeColor);
            bakeMaterial.mainTexture = material.mainTexture;
        }
        public void PrepareShadows()
        {
            PoolContainers.Prepare(shadow, prepareCount);
        }

        public override void OnCharacterSet(EmoteCharacter[] characters)
        {
            var shadowList = new List<Transform>();
            switch (shadowMode)
            {
                case global::Character.CharacterShadowMode.Foot:
                    // Requests two shadows per character; the callback scales each one, gives it
                    // the material copy and parents it under this object. UpdateShadowPosition
                    // moves shadows[i] to the foot at lookdownPoints[i], so 3 characters give 6
                    // shadows for 6 feet. Modes other than Foot request no shadows and leave
                    // lookdownPoints empty.
                    PoolContainers.RecycleOrGet(ref shadows, shadow, characters.Length * 2, (i, sd) =>
                    {
                        sd.transform.localScale = size;
                        sd.SetMaterial(bakeMaterial);
                        sd.transform.parent = transform;
                    });
                    foreach (var item in characters)
                    {
                        var part = item.GetComponent<CharacterPartProvider>();
                        shadowList.Add(part.leftFoot);
                        shadowList.Add(part.rightFoot);
                    }
                    break;
            }
            lookdownPoints = shadowList.ToArray();
        }

        /// <summary>
        /// Besides the flag, this also toggles the shadow GameObjects. ResetLight, by contrast,
        /// only clears the flag.
        /// </summary>
        public override void SetActiveShadow(bool isActive)
        {
            this.isActive = isActive;
            if (shadows == null)
            {
                return;
            }
            for (int i = 0; i < shadows.Count; i++)
            {
                shadows[i].gameObject.SetActive(isActive);
            }
        }

        public override void OnSetColor(Color col, float duration)
        {
        }

        public override void OnSwitchLightMode(StageLightMode mode, float duration)
        {
            // Dark hides the shadow objects, so darkOpacity is seen only if they are shown again
            // later.
            SetActiveShadow(mode != StageLightMode.Dark);
            switch (mode)
            {
                case StageLightMode.Normal:
                    opacity = normalOpacity;
                    break;
                case StageLightMode.Soft:
                    opacity = softOpacity;
                    break;
                case StageLightMode.Dark:
                    opacity = darkOpacity;
                    break;
            }
        }

        /// <summary>
        /// Stops repositioning only. The shadows keep their active state and their last positions.
        /// </summary>
        public override void ResetLight()
        {
            isActive = false;
        }

        void UpdateShadowPosition()
        {
            var contactYVector3 = Vector3.up * contactYOffset;

            for (int i = 0; i < lookdownPoints.Length; i++)
            {
                var point = lookdownPoints[i];
                // The ray starts rayYOffset above the foot and is castDistance + rayYOffset long,
                // so it ends castDistance below the foot: with 1 and 100, the ray is 101 long. On
                // a miss, that shadow stays where it was.
                if (Physics.Raycast(new Ray(point.position + bakeYUP, Vector3.down), out var hit, castDistance + rayYOffset, contactLayer))
                {
                    shadows[i].transform.position = hit.point + contactYVector3;
                }
            }
        }
        void OnDrawGizmosSelected()
        {
            if(!Application.isPlaying || lookdownPoints == null)
            {
                return;
            }
            for (int i = 0; i < lookdownPoints.Length; i++)
            {
                var point = lookdownPoints[i];
                Gizmos.DrawCube(point.position + bakeYUP, size);
            }
        }
        /// <summary>
        /// LateUpdate runs after the frame's Update calls and animation, so the foot positions read
        /// here are that frame's.
        /// </summary>
        void LateUpdate()
        {
            if (isActive)
                UpdateShadowPosition();
        }
    }
}
