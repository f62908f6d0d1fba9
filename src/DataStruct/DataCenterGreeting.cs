/*
 * Serializable center greeting tied to a character id. It holds a localized name, an animation
 * name, and audio and timeline asset names, each with a version.
 */
using System;
using UnityEngine;

namespace DataStruct{
	[Serializable]
	public class DataCenterGreeting
	{
		public string idCenterGreeting;
		public string idCharacter;
		public DataLanguage nameGreeting = new DataLanguage();
		public string nameAnimate;
		public string loadNameAssetAudio;
		public int versionAssetAudio = 0;
		public string loadNameAssetTimeline;
		public int versionAssetTimeline = 0;
	}
}
