/*
 * Declares whether materials are shared globally or by inherited settings, and a listener that
 * receives original materials alongside their shared counterparts.
 */
using UnityEngine;

namespace Optimaize.ShareMat
{
    public enum MaterialShareMode
    {
        /// <summary>
        /// 直接對話模式，得設定 GlobalShareMaterialEnvironment
        /// </summary>
        Global,
        /// <summary>
        /// 繼承設定模式
        /// </summary>
        Local
    }
    public interface IMaterialSetupListener
    {
        void SetupByMaterial(Material[] originals, Material[] shareMaterials);
    }   
}
