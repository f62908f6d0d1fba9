/*
 * Animates one RectTransform by handing a single eased progress ratio to several property updaters
 * at once. A RectSmoothUpdater component uses the timing it inherits from SmoothPlayer, and on
 * each tick passes the ratio to every RectUpdater it holds. AnchorMove, EulerMove and Scaler each
 * map that ratio through their own curve onto anchored position, rotation or scale. FullMover
 * bundles those three and keeps the running component so that it can be stopped later.
 */
using System;
using UnityEngine;

namespace AutoCoroutine.Rect
{
	public class RectSmoothUpdater : SmoothPlayer
	{
		protected RectTransform rect;
		protected RectUpdater[] updateSets;

		public static RectSmoothUpdater New (RectTransform rect, float spendTime, RectUpdater updater, float speed = 1, Action onFinish = null)
		{
			return New(rect, spendTime, new RectUpdater[] {updater}, speed, onFinish);
		}

		public static RectSmoothUpdater New (RectTransform rect, float spendTime, RectUpdater[] updaters, float speed = 1, Action onFinish = null)
		{
			// No curve is passed, so the player keeps the default linear curve, but UpdateTimer
			// below never reads it: all easing comes from each updater's own curve.
			RectSmoothUpdater updater = NewPlayer<RectSmoothUpdater>(rect.gameObject, spendTime, null, speed, onFinish);
			updater.rect = rect;
			updater.updateSets = updaters;
			return updater;
		}

		public override void UpdateTimer (float ratio)
		{
			foreach (var updater in updateSets)
			{
				updater.UpdateRect(rect, ratio);
			}
		}
	}

    [Serializable]
    public class FullMover
    {
        public RectTransform rect;
        public float overrideSpendTime;

        public AnchorMove anchor;
        public EulerMove euler;
        public Scaler scaler;
        
        private RectSmoothUpdater player;

        public void Start (float speed = 1, Action onFinish = null)
        {
            // NewPlayer removes any RectSmoothUpdater already on the rect's GameObject, so calling
            // Start again replaces a running animation without firing the old onFinish.
            player = RectSmoothUpdater.New(rect, overrideSpendTime, new RectUpdater[] { anchor, euler, scaler }, speed, onFinish);
        }

        public void Stop ()
        {
            // Unity's null check also treats a player that has already finished and destroyed
            // itself as null.
            if (player != null)
            {
                player.Break();
            }
        }
    }

	[Serializable]
	public class AnchorMove : BaseSmoothVariable, RectUpdater
	{
		public AnchorMove ()
		{
		}

		public AnchorMove (float spendTIme, AnimationCurve curve, Vector2 from, Vector2 to) : base(spendTIme, curve)
		{
			this.from = from;
			this.to = to;
		}

		public AnchorMove (Vector2 from, Vector2 to)
		{
			this.from = from;
			this.to = to;
		}

		public Vector2 from;
		public Vector2 to;

		public virtual void UpdateRect (RectTransform rect, float ratio)
		{
			var baseValue = to - from;
			// Example: from (0,0), to (100,50) and a curve value of 0.5 give (50,25). Curve values
			// outside 0..1 push the position past either endpoint.
			rect.anchoredPosition = from + (baseValue * curve.Evaluate(ratio));
		}
	}

	[Serializable]
	public class EulerMove : BaseSmoothVariable, RectUpdater
	{
		public EulerMove ()
		{
		}

		public EulerMove (float spendTime, AnimationCurve curve, Vector3 from, Vector3 to) : base(spendTime, curve)
		{
			this.from = from;
			this.to = to;
		}

		/// <summary>
		/// The Vector2 arguments widen to Vector3 with z set to 0.
		/// </summary>
		public EulerMove (Vector2 from, Vector2 to)
		{
			this.from = from;
			this.to = to;
		}

        public Vector3 from;
        public Vector3 to;
		public bool isLocal = true;

		public virtual void UpdateRect (RectTransform rect, float ratio)
		{
			var baseValue = to - from;
            // Angles interpolate as plain numbers, so going from 350 to 10 passes through 180 at
            // curve value 0.5 instead of crossing 0.
            var vec3 = from + (baseValue * curve.Evaluate(ratio));
            if (isLocal)
            {
                rect.localEulerAngles = vec3;
            }
            else
            {
                rect.eulerAngles = vec3;
            }
		}
	}
	[Serializable]
	public class Scaler : BaseSmoothVariable, RectUpdater
	{
		public Scaler ()
		{
		}

		public Scaler (float spendTime, AnimationCurve curve, Vector3 from, Vector3 to) : base(spendTime, curve)
		{
			this.from = from;
			this.to = to;
		}

		public Scaler (Vector3 from, Vector3 to)
		{
			this.from = from;
			this.to = to;
		}

		public Vector3 from;
		public Vector3 to;

		public virtual void UpdateRect (RectTransform rect, float ratio)
		{
			var baseValue = to - from;
			rect.localScale = from + (baseValue * curve.Evaluate(ratio));
		}
	}
}
