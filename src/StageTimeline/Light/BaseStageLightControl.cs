/*
 * Routes stage light commands from the timeline to groups of light controls. Each public command
 * returns at once when offline is set. Otherwise it hands a filter to IterateByFilter, which
 * gathers the shot or animate controls of the chosen environment and prop groups into a set and
 * runs one action per distinct control. OnApplyBindingRead binds this component to matching
 * timeline tracks.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Playables;

namespace StageTimeline.Light
{
	public class BaseStageLightControl : MonoBehaviour, IMainStageLightControl, ITimelineWorkerListener
	{
		[Header("Performance test")]
		public bool offline = false;

		[Header("Light")]
		public LightGroup[] environments = new LightGroup[] { new LightGroup{groupName = "DEFAULT"} };
		public LightGroup[] props = new LightGroup[] { new LightGroup { groupName = "DEFAULT" } };
		public LightEvent events;

		/// <summary>
		/// Environment selects the environment groups, and every other type falls back to the prop
		/// groups.
		/// </summary>
		public LightGroup[] this[StageLightType type]
		{
			get
			{
				switch(type)
				{
					case StageLightType.Environment:
						return environments;
				}

				return props;
			}
		}

		public void Animate(LightTargetFilter select, string animateKey)
		{
			if (offline)
				return;

			IterateByFilter<BaseLightAnimateControl>(
				select, 
				lg => lg.animates, 
				anim => { anim.Play(animateKey); });
		}

		public void OnApplyBindingRead(PlayableDirector director, PlayableBinding binding)
		{
			// Only bindings whose output type can hold this class get bound, so tracks for other
			// types are left alone.
			if(binding.outputTargetType != null && binding.outputTargetType.IsAssignableFrom(typeof(BaseStageLightControl)))
			{
				director.SetGenericBinding(binding.sourceObject, this);
            }
        }

		public void ResetLight()
		{
			if (offline)
				return;

			events.doResetLight.Invoke();
		}

		public void SetColor(LightTargetFilter select, Color color, float duration)
		{
			if (offline)
				return;

			IterateByFilter<BaseLightShotControl>(
				select,
				lg => lg.shots,
				target =>
				{
					// A null entry in a group's shots gives a null listener and is skipped.
					ILightControlListener listener = target;
					if (listener != null)
						listener.OnSetColor(color, duration);
				});
		}
		public void StopAnimate(LightTargetFilter select)
        {
			if (offline)
				return;

			IterateByFilter<BaseLightAnimateControl>(
				select,
				lg => lg.animates,
				anim => anim.Stop());
		}
		public void SwitchLightMode(LightTargetFilter select, StageLightMode mode, float duration)
		{
			if (offline)
				return;

			IterateByFilter<BaseLightShotControl>(
				select, 
				lg => lg.shots,
				target =>
				{
					ILightControlListener listener = target;
					if (listener != null)
						listener.OnSwitchLightMode(mode, duration);
				});
		}

		private void IterateByFilter<T>(LightTargetFilter select, Func<LightGroup, T[]> getElements, Action<T> matchCallback)
        {
			// The set removes duplicates, so a control listed in several groups, or in both an
			// environment and a prop group, gets the action once.
			HashSet<T> unique = new HashSet<T>();
			Action<LightGroup> collector =
				lg => Array.ForEach(getElements(lg), l =>
				{
					unique.Add(l);
				});

			// Match takes the groups whose names are in the filter's environment or prop name
			// list, and AllExceptMatch takes the rest. For example, with environments DEFAULT and
			// Back and environmentNames holding Back, Match picks Back and AllExceptMatch picks
			// DEFAULT. Any other solution collects nothing, so no action runs.
			switch (select.solution)
			{
				case PickType.All:
					Array.ForEach(environments, collector);
					Array.ForEach(props, collector);
					break;
				case PickType.AllOfType:
						Array.ForEach(this[select.byType], collector);
					break;
				case PickType.Match:
					foreach (LightGroup lg in environments)
					{
						if (select.environmentNames.Contains(lg.groupName))
							collector(lg);
					}
					foreach (LightGroup lg in props)
					{
						if (select.propNames.Contains(lg.groupName))
							collector(lg);
					}
					break;
				case PickType.AllExceptMatch:
					foreach (LightGroup lg in environments)
					{
						if (!select.environmentNames.Contains(lg.groupName))
							collector(lg);
					}
					foreach (LightGroup lg in props)
					{
						if (!select.propNames.Contains(lg.groupName))
							collector(lg);
					}
					break;
			}

			foreach (T t in unique)
			{
				matchCallback.Invoke(t);
			}
		}
	}

	[Serializable]
	public class SwitchEvent : UnityEngine.Events.UnityEvent<LightTargetFilter,StageLightMode ,float> { }

	[Serializable]
	public class ColorEvent : UnityEngine.Events.UnityEvent<LightTargetFilter, Color, float> { }
}
