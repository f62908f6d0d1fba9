/*
 * Shadow spawner that draws foot shadows with GPU instancing instead of scene objects.
 * OnCharacterSet gathers both feet of every character as look-down points. On each Update while
 * active, a ray cast down from just above each foot onto contactLayer gives the spot where one
 * instance of the mesh is drawn. The light mode sets both the active flag and the shadow alpha,
 * which is held in a MaterialPropertyBlock created in Start, so mode switches need Start to have
 * run first. Colour changes and reset do nothing here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StageTimeline.Light
{
    public class StageShadowMeshIntControl : BaseShadowSpawner
    {
        [Header("Performance Test")]
        public bool offline = false;

        [SerializeField, Range(0, 10)]
        float m_size = 1;
        /// <summary>
        /// Uniform scale vector. For example, an m_size of 2 gives (2, 2, 2).
        /// </summary>
        public Vector3 size { get { return m_size * Vector3.one; } }
        [Header("Shadow")]
        public Mesh mesh;
        public Material material;

        [Header("Offset")]
        [SerializeField]
        float upCheckYOffset = 0.1f;
        [SerializeField]
        float contectYOffset;
        [SerializeField]
        float castDistance = 100;
        Vector3 bakeYUP;
        [Header("Opacity"), Range(0, 1)]
        public float normalOpacity = 0.5f;
        [Range(0, 1)]
        public float softOpacity = 0.025f;
        [Range(0, 1)]
        public float darkOpacity = 0.01f;
        /// <summary>
        /// Alpha of _Color in opacityBlock. Setting it keeps the RGB baked in Start and replaces
        /// only the alpha.
        /// </summary>
        private float opacity
        {
            get
            {
                return opacityBlock.GetColor("_Color").a;
            }
            set
            {
                var col = opacityBlock.GetColor("_Color");
                col.a = value;
                opacityBlock.SetColor("_Color", col);
            }
        }
        MaterialPropertyBlock opacityBlock;
        bool isActive;

        Transform[] lookdownPoints = new Transform[0];

        void Start()
        {
            bakeYUP = Vector3.up * upCheckYOffset;
            // The block starts with the material's RGB and normalOpacity as alpha, so shadows are
            // at Normal strength before any mode switch.
            var bakeColor = new Color(material.color.r, material.color.g, material.color.b, normalOpacity);
            opacityBlock = new MaterialPropertyBlock();
            opacityBlock.SetColor("_Color", bakeColor);
        }

        public override void OnCharacterSet(EmoteCharacter[] character)
        {
            var shadowList = new List<Transform>();
            // Only Foot mode gathers points. Any other mode leaves the list empty, so no shadows
            // are drawn.
            switch (shadowMode)
            {
                case global::Character.CharacterShadowMode.Foot:
                    foreach (var item in character)
                    {
                        // Each character needs a CharacterPartProvider. For example, 3 characters
                        // give 6 points, in left-foot then right-foot order.
                        var part = item.GetComponent<CharacterPartProvider>();
                        shadowList.Add(part.leftFoot);
                        shadowList.Add(part.rightFoot);
                    }
                    break;
            }
            lookdownPoints = shadowList.ToArray();
        }

        public override void OnSetColor(Color col, float duration)
        {
        }

        public override void OnSwitchLightMode(StageLightMode mode, float duration)
        {
            // Dark both stops drawing and stores darkOpacity, so darkOpacity is seen only if
            // SetActiveShadow(true) is called afterwards.
            isActive = mode != StageLightMode.Dark;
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

        public override void ResetLight()
        {
        }

        /// <summary>
        /// Builds one transform for each foot whose ray hits contactLayer: placed at the hit point
        /// plus contectYOffset, unrotated, and scaled by size. Feet with no hit are dropped, so the
        /// result can be shorter than lookdownPoints.
        /// </summary>
        private Matrix4x4[] CreateDrawPoint()
        {
            Matrix4x4 trs;
            var matrixList = new List<Matrix4x4>();
            var contactYVector3 = Vector3.up * contectYOffset;

            for (int i = 0; i < lookdownPoints.Length; i++)
            {
                var point = lookdownPoints[i];
                if (Physics.Raycast(new Ray(point.position + bakeYUP, Vector3.down), out var hit, castDistance + upCheckYOffset, contactLayer))
                {
                    trs = new Matrix4x4();
                    trs.SetTRS(hit.point + contactYVector3, Quaternion.identity, size);
                    matrixList.Add(trs);
                }
            }
            return matrixList.ToArray();
        }
        public override void SetActiveShadow(bool isActive)
        {
            this.isActive = isActive;
        }
        void OnDrawGizmosSelected()
        {
            // Gizmos appear only in play mode. Each foot shows a cube at the ray start and a line
            // along the full ray length.
            if (!Application.isPlaying || lookdownPoints == null)
            {
                return;
            }
            for (int i = 0; i < lookdownPoints.Length; i++)
            {
                var point = lookdownPoints[i];
                var bakeFrom = point.position + bakeYUP;
                Gizmos.DrawCube(bakeFrom, size);
                Gizmos.DrawLine(bakeFrom, bakeFrom + Vector3.down * (castDistance + upCheckYOffset));
            }
        }
        private void Update()
        {
            if (isActive)
            {
                var mats = CreateDrawPoint();
                // The matrices are rebuilt every frame so the shadows follow the feet. Each frame
                // draws sub-mesh 0 with the alpha held in opacityBlock.
                Graphics.DrawMeshInstanced(mesh, 0, material, mats, mats.Length, opacityBlock);
            }
        }
    }
}
