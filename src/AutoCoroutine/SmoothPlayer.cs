/*
 * Base component for timed, eased animations that remove themselves when done. A subclass is
 * created through NewPlayer, which configures it before Unity calls Start. PlaySmooth then
 * advances a speed-scaled clock each frame and passes the clamped progress to the subclass's
 * UpdateTimer. It ends with StopSmooth, which fires onFinish and destroys the component, while
 * Break ends without the callback.
 */
using UnityEngine;
using System;
using System.Collections;

namespace AutoCoroutine
{
	public abstract class SmoothPlayer : MonoBehaviour, ISmooth
	{
		[UnityEngine.HideInInspector]
		public bool autoStart = true;

		[SerializeField]
		protected float spendTime;

		private float timeCount;

		[SerializeField]
		protected AnimationCurve curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));

		[SerializeField]
		protected float speed = 1f;
		protected Action onFinish;

		protected virtual void Start ()
		{
			if (autoStart)
			{
				StartCoroutine("PlaySmooth");
			}
		}

		public void PlayFromQueue (Action onFinish = null)
		{
			if (onFinish != null)
			{
				// This handler is added to any callback set earlier, so both run when the
				// animation finishes.
				this.onFinish += onFinish;
			}
			StartCoroutine("PlaySmooth");
		}

		/// <summary>
		/// The ratio is clamped to 0..1. With spendTime 0 the loop never runs and the end value is
		/// applied at once.
		/// </summary>
		public IEnumerator PlaySmooth ()
		{
			timeCount = 0;

			while (timeCount < spendTime)
			{
				// Example: with spendTime 0.5, speed 2 and deltaTime 0.1, each frame adds 0.2,
				// giving ratios 0.4, 0.8, then 1 after 1.2 is clamped.
				timeCount += Time.deltaTime * speed;

				UpdateTimer(Mathf.Clamp(timeCount / spendTime, 0, 1));

				yield return new WaitForEndOfFrame();
			}

			UpdateTimer(1f);
			StopSmooth();
		}

		public virtual void Break ()
		{
			StopAllCoroutines();
			Destroy(this);
		}

		public virtual void StopSmooth ()
		{
			StopAllCoroutines();
			if (onFinish != null)
			{
				onFinish();
			}
			Destroy(this);
		}

		public virtual void UpdateTimer (float ratio)
		{
			// Every subclass shown overrides this to apply its animated value and does not call
			// this base mapping back onto elapsed time.
			timeCount = spendTime * ratio;
		}

		public void SetSpeed (float speed)
		{
			this.speed = speed;
		}

		public void SetTime (float time)
		{
			spendTime = time;
		}

		public void SetCurve (AnimationCurve curve)
		{
			if (curve == null)
			{
				this.curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
				return;
			}

			this.curve = curve;
		}

		public void SetOnFinish (Action onFinish)
		{
			this.onFinish = onFinish;
		}

		protected static T NewPlayer<T> (GameObject target, float spendTime, AnimationCurve curve = null, float speed = 1, Action onFinish = null, bool removeIfDuplicate = true) where T : SmoothPlayer
		{
			if (removeIfDuplicate)
			{
				T oldPlayer = target.GetComponent<T>();
				if (oldPlayer != null)
				{
					// The old component is destroyed without going through StopSmooth, so its
					// onFinish never runs.
					Destroy(oldPlayer);
				}
			}
			T t = target.AddComponent<T>();

			// Unity does not call Start during AddComponent, so these values are in place before
			// PlaySmooth begins.
			t.SetCurve(curve);
			t.SetSpeed(speed);
			t.SetTime(spendTime);
			t.SetOnFinish(onFinish);

			return t;
		}
	}
}
