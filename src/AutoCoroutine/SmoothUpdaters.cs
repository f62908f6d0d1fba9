/*
 * Concrete SmoothPlayer animations plus a curve-scaled float value. Each player class is created
 * by a static factory that calls NewPlayer and then stores its endpoints. Its UpdateTimer override
 * maps the eased ratio onto one property: anchored position, local Euler angles, scale, world
 * position or a callback value. Start values are either passed in or captured from the transform
 * at creation. FloatValue stands apart: it multiplies a base number by its own curve and offers
 * inspector menu presets for that curve.
 */
using AutoCoroutine;
using System;
using UnityEngine;

namespace AutoCoroutine
{
	[Serializable]
	public class FloatValue
	{
		public float baseValue = 1f;
		[ContextMenuItem("Zero to one", "ZeroToOneCurve")]
		[ContextMenuItem("One to zero", "OneToZeroCurve")]
		[ContextMenuItem("Swing", "SwingCurve")]
		public AnimationCurve curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));

		public FloatValue ()
		{
		}

		public FloatValue (float baseValue, AnimationCurve curve)
		{
			this.baseValue = baseValue;
			this.curve = curve;
		}

		private void ZeroToOneCurve ()
		{
			curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		}

		private void OneToZeroCurve ()
		{
			curve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
		}

		private void SwingCurve ()
		{
			// The curve reaches 1 at 0.25 and again at 0.5, then returns to 0 at time 1.
			curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.25f, 1), new Keyframe(0.5f, 1), new Keyframe(1, 0));
		}

		public float ValueEvaluate (float time)
		{
			// Example: baseValue 2 with the swing curve at time 0.25 gives 2.
			var value = baseValue * curve.Evaluate(time);

			return value;
		}

		public static FloatValue operator + (FloatValue self, float addBaseValue)
		{
			// The operator changes the left operand in place and returns that same object, so a +
			// 1 also alters every other reference to it.
			self.baseValue += addBaseValue;

			return self;
		}

		public static FloatValue operator - (FloatValue self, float addBaseValue)
		{
			self.baseValue -= addBaseValue;

			return self;
		}
	}

	public class RectAnchorMover : SmoothPlayer
	{
		private RectTransform rect;
		private Vector2 from;
		private Vector2 to;

		public static RectAnchorMover New (RectTransform rect, Vector2 from, Vector2 to, float spendTime, float speed = 1, AnimationCurve curve = null, Action onFinish = null)
		{
			RectAnchorMover mover = NewPlayer<RectAnchorMover>(rect.gameObject, spendTime, curve, speed, onFinish);

			mover.rect = rect;
			mover.from = from;
			mover.to = to;

			return mover;
		}

		public override void UpdateTimer (float ratio)
		{
			var baseValue = to - from;
			// Unclamped, so curve values above 1 or below 0 push the anchor past to or before
			// from.
			rect.anchoredPosition = from + (baseValue * curve.Evaluate(ratio));
		}
	}

	public class RectRotator : SmoothPlayer
	{
		private RectTransform rect;
		private Vector2 from;
		private Vector2 to;

		public static RectRotator New (RectTransform rect, Vector2 from, Vector2 to, float spendTime, float speed = 1, AnimationCurve curve = null, Action onFinish = null)
		{
			RectRotator mover = NewPlayer<RectRotator>(rect.gameObject, spendTime, curve, speed, onFinish);

			mover.rect = rect;
			mover.from = from;
			mover.to = to;

			return mover;
		}

		public override void UpdateTimer (float ratio)
		{
			var baseValue = to - from;
			// from and to are Vector2, so only the X and Y angles animate and Z is written as 0.
			rect.localEulerAngles = (from + (baseValue * curve.Evaluate(ratio)));
		}
	}

	public class RectScaler : SmoothPlayer
	{
		private RectTransform rect;
		private Vector3 from;
		private Vector3 to;

		public static RectScaler New (RectTransform target, Vector3 from, Vector3 to, float spendTime, AnimationCurve curve = null, float speed = 1, Action onFinish = null)
		{
			// This factory takes curve before speed, the reverse order of RectAnchorMover and
			// RectRotator.
			RectScaler smoothTransform = NewPlayer<RectScaler>(target.gameObject, spendTime, curve, speed, onFinish: onFinish);
			smoothTransform.rect = target;
			smoothTransform.from = from;
			smoothTransform.to = to;
			return smoothTransform;
		}

		public override void UpdateTimer (float ratio)
		{
			var baseValue = to - from;
			rect.localScale = from + (baseValue * curve.Evaluate(ratio));
		}
	}

	public class SmoothMove : SmoothPlayer
	{
		private Vector3 startPosition;
		private Vector3 targetPosition;

		public static SmoothMove New (GameObject target, Vector3 position, float travelTime = 0.2f, AnimationCurve moveCurve = null, float speed = 1, Action onFinish = null)
		{
			SmoothMove smoothMove = NewPlayer<SmoothMove>(target, travelTime, moveCurve, speed, onFinish);
			// The start is the world position at creation, not at the first tick.
			smoothMove.startPosition = target.transform.position;
			smoothMove.ToPosition(position);
			return smoothMove;
		}

		public void ToPosition (Vector3 position)
		{
			// This can be called mid-run; the next tick lerps from the original start to the new
			// target at the current ratio, so the object can jump.
			targetPosition = position;
		}

		public override void UpdateTimer (float timer)
		{
			// Vector3.Lerp clamps its t to 0..1, so curve overshoot is cut off here, unlike in the
			// anchor, rotation and scale players.
			transform.position = Vector3.Lerp(startPosition, targetPosition, curve.Evaluate(timer));
		}
	}

	public class SmoothFloat : SmoothPlayer
	{
		private float target;
		private float start;

		private Action<float> update;

		public static SmoothFloat NewLerp (GameObject target, float spendTime, Action<float> update, AnimationCurve curve = null, float speed = 1, Action onFinish = null, bool removeDuplicate = false)
		{
			// Hands the callback values from 0 to 1, shaped by the curve.
			return New(target, 0, 1, spendTime, update, curve, speed, onFinish, removeDuplicate);
		}

		public static SmoothFloat New (GameObject target, float start, float targetNumber, float spendTime, Action<float> update, AnimationCurve curve = null, float speed = 1, Action onFinish = null, bool removeDuplicate = false)
		{
			// removeDuplicate defaults to false here, so several SmoothFloat players can run on
			// one GameObject together.
			SmoothFloat smoothFloat = NewPlayer<SmoothFloat>(target, spendTime, curve, speed, onFinish, removeDuplicate);
			smoothFloat.start = start;
			smoothFloat.target = targetNumber;

			smoothFloat.update = update;

			return smoothFloat;
		}

		public override void UpdateTimer (float timer)
		{
			// Mathf.Lerp also clamps, so the callback never receives a value outside
			// start..target.
			update(Mathf.Lerp(start, target, curve.Evaluate(timer)));
		}
	}

	public class SmoothScale : SmoothPlayer
	{
		public Vector3 scale;
		private Vector3 startScale;

		public static SmoothScale New (GameObject target, Vector3 scale, float spendTime, AnimationCurve curve = null, float speed = 1, Action onFinish = null)
		{
			SmoothScale smoothScale = NewPlayer<SmoothScale>(target, spendTime, curve, speed, onFinish);
			smoothScale.scale = scale;
			// The start scale is captured from the current local scale at creation.
			smoothScale.startScale = target.transform.localScale;
			return smoothScale;
		}

		public override void UpdateTimer (float timer)
		{
			var scaleDiff = scale - startScale;
			transform.localScale = startScale + (scaleDiff * curve.Evaluate(timer));
		}
	}

	public class UIRectScaleAnimator : SmoothPlayer
	{
		private RectTransform rect;
		public Vector3 scale;

		public static UIRectScaleAnimator Animate (RectTransform target, Vector3 baseScale, float spendTime, AnimationCurve scaleRatio = null, float speed = 1, Action onFinish = null)
		{
			UIRectScaleAnimator scaleAnimator = NewPlayer<UIRectScaleAnimator>(target.gameObject, spendTime, scaleRatio, speed, onFinish);
			scaleAnimator.rect = target;
			scaleAnimator.scale = baseScale;

			return scaleAnimator;
		}

		public override void UpdateTimer (float ratio)
		{
			// The curve acts as a factor on the given scale. With no curve passed, the default
			// 0-to-1 curve grows the rect from zero to baseScale.
			rect.localScale = curve.Evaluate(ratio) * scale;
		}
	}
}
