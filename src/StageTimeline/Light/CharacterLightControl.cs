/*
 * Fades the light ratio of the assigned characters toward an intensity chosen by light mode, and
 * ignores color changes. OnCharacterSet supplies the characters, and while they are null, mode
 * switches and resets change nothing.
 */
using System;
using UnityEngine;

namespace StageTimeline.Light
{
	public class CharacterLightControl : BaseLightShotControl, ILightResetControl
	{
		[Serializable]
		public struct DarkIntensity
		{
			[Range(0f, 1f)]
			public float normal;
			[Range(0f, 1f)]
			public float soft;
			[Range(0f, 1f)]
			public float dark;
		}

		private EmoteCharacter[] characters;
		[SerializeField]
		private DarkIntensity intensity = new DarkIntensity { normal = 1f, soft = 0.8f, dark = 0.5f };

		public void OnCharacterSet(EmoteCharacter[] characters)
		{
			this.characters = characters;
		}
		public override void OnSetColor(Color col, float duration)
		{
			return;
		}
		public override void OnSwitchLightMode(StageLightMode mode, float duration)
		{
			// Every character fades from the first character's current ratio, or from 0 when none
			// are set, so characters with different ratios all start from the same value.
			float start = (characters != null && characters.Length > 0) ? characters[0].LightRatio : 0f;
			switch (mode)
			{
				case StageLightMode.Normal:
					ApplyDarkRatio(start, intensity.normal, duration);
					break;
				case StageLightMode.Soft:
					ApplyDarkRatio(start, intensity.soft, duration);
					break;
				case StageLightMode.Dark:
					ApplyDarkRatio(start, intensity.dark, duration);
					break;
			}
		}

		private void ApplyDarkRatio(float start, float to, float duration)
        {
			TranslateUpdate(duration, ratio =>
			{
				if (characters == null)
					return;
				// Lerp clamps ratio to 0..1. With start 1, to 0.5 and ratio 0.5, each character's
				// ratio becomes 0.75.
				Array.ForEach(characters, ch =>
				{
					ch.LightRatio = Mathf.Lerp(start, to, ratio);
				});
			});
        }

		/// <summary>
		/// Sets every character's ratio to the normal intensity at once, with no fade.
		/// </summary>
		public void ResetLight()
		{
			if (characters == null)
				return;
			Array.ForEach(characters, ch => ch.LightRatio = intensity.normal);
		}
	}
}
