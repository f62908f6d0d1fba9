/*
 * Moves a value toward a target at a rate that ramps up along a curve, and keeps chasing until the
 * target counts as reached. NewSection adds and configures the component, and Start or SetTarget
 * launches the UpdateCatcher coroutine. Each frame that coroutine samples the acceleration curve
 * and lets the subclass step the value, stopping once IsReachPoint accepts GetValue. MoveSection
 * applies this to the transform's world position.
 */
using System;
using System.Collections;
using UnityEngine;

namespace AutoCoroutine.Section
{
	public abstract class SectionPlayer<T> : MonoBehaviour, ISectionPlayer<T>
	{
		[SerializeField]
		protected T target;

		[SerializeField]
		protected AnimationCurve acceralationCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));

		[SerializeField]
		protected float speed = 1f;

		[SerializeField]
		protected float acceralationTime = 0.8f;

		/// <summary>
		/// Set while the chase runs, so a SetTarget call during a chase only swaps the target,
		/// which the running loop picks up, instead of starting a second loop.
		/// </summary>
		protected bool isUpdating;

		public static C NewSection<C> (GameObject obj, float curveStart, float curveEnd, float speed = 1, float acceralationTime = 0.8f) where C : SectionPlayer<T>
		{
			C catcher = obj.AddComponent<C>();

			catcher.acceralationCurve = new AnimationCurve(new Keyframe(0, curveStart), new Keyframe(1, curveEnd));
			catcher.speed = speed;
			catcher.acceralationTime = acceralationTime;

			return catcher;
		}

		public static C NewSection<C> (GameObject obj, AnimationCurve acceralationCurve = null, float speed = 1, float acceralationTime = 0.8f) where C : SectionPlayer<T>
		{
			C catcher = obj.AddComponent<C>();

			if (acceralationCurve != null)
			{
				catcher.acceralationCurve = acceralationCurve;
			}

			catcher.speed = speed;
			catcher.acceralationTime = acceralationTime;

			return catcher;
		}

		protected void Start ()
		{
			// For a value type such as Vector3 the null test is always true, so the chase starts
			// toward the serialized target unless SetTarget has already started it.
			if (target != null && !isUpdating)
			{
				StartCoroutine("UpdateCatcher");
			}
		}

		private IEnumerator UpdateCatcher ()
		{
			isUpdating = true;
			var accTime = 0f;
			while (!IsReachPoint(GetValue()))
			{
				// With the default 0-to-1 curve and acceralationTime 0.8, the first frame gives
				// speed 0 and the rate reaches full speed after 0.8 s. accTime then stops growing,
				// so the curve is sampled at or just past 1.
				var outputSpeed = (acceralationCurve.Evaluate(accTime / acceralationTime) * speed);

				UpdateValue(outputSpeed);

				yield return new WaitForEndOfFrame();

				if (accTime < acceralationTime)
				{
					accTime += Time.deltaTime;
				}
			}
			isUpdating = false;
		}

		public abstract void UpdateValue (float outputSpeed);

		public abstract T GetValue ();

		public void SetTarget (T target)
		{
			this.target = target;
			if (!isUpdating)
			{
				StartCoroutine("UpdateCatcher");
			}
		}

		public virtual bool IsReachPoint (T updateValue)
		{
			return target.Equals(updateValue);
		}

		public void Stop ()
		{
			StopCoroutine("UpdateCatcher");
			Destroy(this);
		}
	}

	public class MoveSection : SectionPlayer<Vector3>
	{
		public static MoveSection New (GameObject obj, float curveStart, float curveEnd, float speed = 1, float acceralationTime = 0.8f)
		{
			return NewSection<MoveSection>(obj, curveStart, curveEnd, speed, acceralationTime);
		}

		public static MoveSection New (GameObject obj, AnimationCurve acceralationCurve = null, float speed = 1, float acceralationTime = 0.8f)
		{
			return NewSection<MoveSection>(obj, acceralationCurve, speed, acceralationTime);
		}

		public override Vector3 GetValue ()
		{
			return transform.position;
		}

		// The chase only approaches the target, so near enough counts as reached.
		public override bool IsReachPoint (Vector3 updateValue)
		{
			// A squared length under 0.0001 means a distance under 0.01 units.
			return (target - updateValue).sqrMagnitude < 0.0001f;
		}

		public override void UpdateValue (float outputSpeed)
		{
			var direction = target - transform.position;

			// Each step covers a fraction of the remaining distance. At 10 units away, with
			// outputSpeed 2 and deltaTime 0.02, it moves 0.4, so the approach slows near the
			// target.
			transform.position += direction * outputSpeed * Time.deltaTime;
		}
	}
}
