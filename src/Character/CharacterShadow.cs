/*
 * Creates pooled shadow projectors for a character's two feet, parents them to this object, and
 * keeps each one a fixed height above its foot. CreateShadow fills the shadows array that
 * SetActiveShadow and RemoveShadow iterate, so it must run before either of them; HasShadow
 * reports whether that array is set. LateUpdate skips all work while no shadows exist.
 */
using ObjectPools;
using PubObject.Structure;
using System;
using UnityEngine;

namespace Character
{
    /// <summary>
    /// 影子只負責投影
    /// </summary>
    [RequireComponent(typeof(CharacterPartProvider))]
    public class CharacterShadow:MonoBehaviour,ICharacterShadow
    {
        [SerializeField]
        protected CharacterPartProvider partProvider;

        public bool HasShadow => shadows!=null;

        public virtual void CreateShadow(BasePoolPrefab prefab, CharacterShadowMode mode,float liftDistance=5f,float shadowSize=1f)
        {
            // Stored before the projectors are created because CreateShadowInto reads both values;
            // a mode other than Foot stores them but leaves the shadows array unchanged.
            worldLiftDistance = liftDistance;
            this.shadowSize = shadowSize;
            if(mode==CharacterShadowMode.Foot)            
                shadows = new Pair<Transform, ShadowProjector>[]
                {
                    new Pair<Transform, ShadowProjector>(partProvider.leftFoot,CreateShadowInto(prefab,partProvider.leftFoot)),
                    new Pair<Transform, ShadowProjector>(partProvider.rightFoot,CreateShadowInto(prefab,partProvider.rightFoot)),
                };        
        }

        public virtual void SetActiveShadow(bool isActive)
        {
            Array.ForEach(shadows, pair => { pair.value.gameObject.SetActive(isActive); });
        }

        public virtual void RemoveShadow()
        {
            Array.ForEach(shadows,pair=> { pair.value.FinishObject(); });
            // Clearing the array makes HasShadow false and stops LateUpdate from moving the
            // projectors.
            shadows = null;
        }

        protected virtual void Reset()
        {
            // Unity calls Reset when the component is added or reset in the editor, so the
            // required part provider is linked automatically.
            partProvider = GetComponent<CharacterPartProvider>();
        }
        protected ShadowProjector CreateShadowInto(BasePoolPrefab prefab, Transform trackPoint)
        {
            var obj = PoolContainers.Get<ShadowProjector>(prefab);
            // Example: a foot at y = 0.2 with the default lift of 5 puts the projector at y = 5.2,
            // same x and z.
            obj.transform.position = LifePosOf(trackPoint,worldLiftDistance);    
            obj.Size = shadowSize;
            obj.transform.SetParent(this.transform);            
            return obj;
        }

        protected void UpdatePosition(Pair<Transform, ShadowProjector> pair)
        {
            pair.value.transform.position = LifePosOf(pair.key, worldLiftDistance);
        }

        protected Vector3 LifePosOf(Transform track,float liftDistance)
        {
            Vector3 point = track.position;
            point.y += liftDistance;
            return point;
        }

        private float worldLiftDistance = 5f;
        private float shadowSize = 1f;
                
        /// <summary>
        /// LateUpdate runs after the frame's Update calls, so each projector follows where its foot
        /// ended up that frame.
        /// </summary>
        private void LateUpdate()
        {
            if (shadows == null)
                return;
            Array.ForEach(shadows, UpdatePosition);
        }


        private Pair<Transform,ShadowProjector>[] shadows;
    }
}
