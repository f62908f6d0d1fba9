/*
 * Full-screen effect on the main camera that blits each frame through a private copy of a material
 * with a tinted _Color. A single static instance is tracked. Instance finds the component on
 * Camera.main when none is stored, and CreateOrGetInstance adds the component if it is missing,
 * then rebuilds its material copy. ApplyColor lerps from baseColor toward a given color, and
 * ResetLight restores baseColor.
 */
using UnityEngine;
using StageTimeline.Light;

namespace ObreTro
{
    public class MultiplyImageEffect : MonoBehaviour, ILightResetControl
    {
        static MultiplyImageEffect instance;
        public static MultiplyImageEffect Instance
        {
            get
            {
                // Lazily looks the component up on Camera.main whenever no instance is stored.
                if (instance == null)
                    instance = Camera.main.GetComponent<MultiplyImageEffect>();
                return instance;
            }
            private set
            {
                instance = value;
            }
        }

        public Material material;
        /// <summary>
        /// A runtime copy, so tinting changes this copy and leaves the material asset it was made
        /// from unchanged.
        /// </summary>
        Material initMaterial;
        public Color MatColor
        {
            get => initMaterial.GetColor("_Color");
            private set => initMaterial.SetColor("_Color", value);
        }

        public Color baseColor;
        public Color acceptColor;
        [Range(0, 1)]
        public float colorRatio;

        void Start()
        {
            instance = this;
            // Skips the rebuild when CreateOrGetInstance has already built the copy, so the values
            // it set are kept.
            if (initMaterial == null)
                InitMaterialBy(material);
        }

        void InitMaterialBy(Material material)
        {
            initMaterial = new Material(material);
            MatColor = baseColor;
        }

        public static MultiplyImageEffect CreateOrGetInstance(Material mat, Color baseColor, float colorRatio = 0.1F)
        {
            if (Instance == null)
                Instance = Camera.main.gameObject.AddComponent<MultiplyImageEffect>();
            Instance.material = mat;
            Instance.baseColor = baseColor;
            Instance.colorRatio = colorRatio;
            // Each call makes a new Material copy and resets the tint to the given baseColor.
            Instance.InitMaterialBy(mat);
            return Instance;
        }

        public static void DestroyInstance()
        {
            if (instance != null)
                Destroy(instance);
        } 

        private void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            // Without a material copy the image is passed through unchanged.
            if (initMaterial == null)
            {
                Graphics.Blit(source, destination);
                return;
            }
            Graphics.Blit(source, destination, initMaterial);
        }

        public void ApplyColor(Color col)
        {
            ApplyColor(col, colorRatio);
        }
        public void ApplyColor(Color col, float colorRatio)
        {
            // Example: baseColor white, col (1,0,0) and ratio 0.4 give (1, 0.6, 0.6). Color.Lerp
            // clamps the ratio to the 0 to 1 range.
            MatColor = Color.Lerp(baseColor, col, colorRatio);
        }

        public void ResetLight()
        {
            MatColor = baseColor;
        }
    }
}
