/*
 * Drives emissive light on a set of renderers through shared materials. Awake moves the renderers
 * onto shared materials from MaterialShareMono, snapshots each material's colour and emission, and
 * reports the swap. Mode switches fade the emission between multiples of that snapshot. Colour
 * sets fade albedo and emission toward a new colour. ResetLight restores the snapshot directly.
 * All fades go through the inherited TranslateUpdate with a ratio callback.
 */
using Optimaize.ShareMat;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StageTimeline.Light
{
    public class StandardEmissiveShareLightControl : BaseLightShotControl, IApplyEmissive, ILightResetControl
    {
        [Header("Intensitys")]
        [SerializeField]
        private EmissiveIntensity intensity = new EmissiveIntensity { normal = 1, soft = 0.5f, dark = 0 };
        [SerializeField, Range(0, 1f)]
        private float currentIntensity = 1;

        [Header("Materials")]
        [SerializeField]
        private MaterialShareMode shareMode = MaterialShareMode.Local;
        [SerializeField]
        private MeshRenderer[] renderers;
        [SerializeField]
        private bool changeColorOnSet = true;
        [SerializeField]
        private bool ignoreSetColor;
        /// <summary>
        /// Snapshot per shared material, taken in Awake. Its keys are the materials every method
        /// edits, and its values are what ResetLight restores.
        /// </summary>
        Dictionary<Material, ResetColor> colors = new Dictionary<Material, ResetColor>();

        const string EMISSIVE_COLOR_KEY = "_EmissionColor";

        [SerializeField]
        ShareMaterialSetup.MaterialAccquireEvent onMaterialSetup;

        public float CurrentIntensity => currentIntensity;

        private void Awake()
        {
            var originals = new List<Material>();
            // Originals are read before ReplaceMaterials runs, so they are the renderers' earlier
            // materials. Null renderers are skipped.
            Array.ForEach(renderers, r => { if (r != null) originals.AddRange(r.sharedMaterials); });
            var shareMats = MaterialShareMono.ReplaceMaterials(renderers, shareMode);
            foreach (var shareMat in shareMats)
            {
                // If a material were returned twice, Add would throw.
                colors.Add(shareMat, new ResetColor(shareMat));
            }

            // Listeners receive each original with its replacement, as parallel arrays.
            var replaced = new List<Material>();
            Array.ForEach(renderers, r => { if (r != null) replaced.AddRange(r.sharedMaterials); });
            onMaterialSetup.Invoke(originals.ToArray(), replaced.ToArray());
        }

        private struct ResetColor
        {
            public Color color;
            public Color emissive;

            public ResetColor(Material material)
            {
                color = material.color;
                emissive = GetEmissive(material);
            }

            public static Color GetEmissive(Material material)
            {
                return material.GetColor(EMISSIVE_COLOR_KEY);
            }
        }

        Color CreateEmissiveColor(Color col, float inten)
        {
            // Scales all four channels, alpha included. For example, (1, 0.5, 0, 1) × 0.5 = (0.5,
            // 0.25, 0, 0.5).
            return col * inten;
        }

        /// <summary>
        /// For each material, produces one emission per intensity, each scaled from the Awake
        /// snapshot rather than from the current emission.
        /// </summary>
        Dictionary<Material, Color[]> CreateEmissive(params float[] intensitys)
        {
            var dict = new Dictionary<Material, Color[]>();
            foreach (var rc in colors)
            {
                dict.Add(rc.Key, CreateEmissiveOf(rc.Key, intensitys));
            }
            return dict;
        }

        Color[] CreateEmissiveOf(Material material, params float[] intens)
        {
            return Array.ConvertAll(intens, inten => CreateEmissiveColor(colors[material].emissive, inten));
        }

        /// <summary>
        /// Fresh snapshot of the materials' current colour and emission, used as the start point of
        /// a colour fade.
        /// </summary>
        Dictionary<Material, ResetColor> CreateColors()
        {
            var cols = new Dictionary<Material, ResetColor>();
            foreach (var rc in colors)
            {
                cols.Add(rc.Key, new ResetColor(rc.Key));
            }
            return cols;
        }

        void TranslateEmission(float duration, float inten)
        {
            // Index 0 is the start and index 1 the end. For example, snapshot emission (1, 1, 1,
            // 1) going from intensity 1 to 0.5 fades from (1, 1, 1, 1) to (0.5, 0.5, 0.5, 0.5).
            var startEmissive = CreateEmissive(currentIntensity, inten);
            TranslateUpdate(duration, ratio =>
            {
                foreach (var rc in colors)
                {
                    var startEmissives = startEmissive[rc.Key];
                    rc.Key.SetColor(EMISSIVE_COLOR_KEY, Color.Lerp(startEmissives[0], startEmissives[1], ratio));
                }
            });
            // Set once TranslateUpdate returns, not as the fade progresses.
            currentIntensity = inten;
        }

        public override void OnSetColor(Color col, float duration)
        {
            if (ignoreSetColor)
            {
                return;
            }
            var startColors = CreateColors();
            // The target emission is the new colour times the current intensity: red at 0.5 gives
            // (0.5, 0, 0, 0.5). The Awake snapshot is not updated, so a later mode fade scales the
            // Awake emission again.
            var targetEmissive = CreateEmissiveColor(col, currentIntensity);

            TranslateUpdate(duration, ratio =>
            {
                foreach (var rc in colors)
                {
                    var startCol = startColors[rc.Key];
                    // With changeColorOnSet off, only the emission changes.
                    if (changeColorOnSet)
                    {
                        rc.Key.color = Color.Lerp(startCol.color, col, ratio);
                    }
                    rc.Key.SetColor(EMISSIVE_COLOR_KEY, Color.Lerp(startCol.emissive, targetEmissive, ratio));
                }
            });
        }

        public override void OnSwitchLightMode(StageLightMode mode, float duration)
        {
            switch (mode)
            {
                case StageLightMode.Normal:
                    TranslateEmission(duration, intensity.normal);
                    break;
                case StageLightMode.Soft:
                    TranslateEmission(duration, intensity.soft);
                    break;
                case StageLightMode.Dark:
                    TranslateEmission(duration, intensity.dark);
                    break;
            }
        }

        void Reset()
        {
            // Editor reset collects the active MeshRenderers on this object and its children.
            renderers = GetComponentsInChildren<MeshRenderer>();
        }

        /// <summary>
        /// Fades with a duration of 0 to the given intensity, which also becomes currentIntensity.
        /// </summary>
        public void ApplyEmissiveRatio(float ratio) => TranslateEmission(0, ratio);
        public void ApplyEmissionRatio(Material material, float ratio)
        {
            // Applies a ratio to one material only, scaled from its snapshot. currentIntensity is
            // left as it was, and a material missing from the snapshot makes the dictionary lookup
            // throw.
            material.SetColor(EMISSIVE_COLOR_KEY, CreateEmissiveOf(material, ratio)[0]);
        }

        public void ResetLight()
        {
            // Writes the snapshot values directly with no fade, and leaves currentIntensity
            // unchanged.
            foreach (var rc in colors)
            {
                rc.Key.color = rc.Value.color;
                rc.Key.SetColor(EMISSIVE_COLOR_KEY, rc.Value.emissive);
            }
        }
    }
}
