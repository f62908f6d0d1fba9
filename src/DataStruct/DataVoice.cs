/*
 * Serializable character voice entry: a localized name, a rarity index, an audio asset name and
 * version, and a runtime-only AudioClip.
 */
using System;
using UnityEngine;

namespace DataStruct{
	[Serializable]
	public class DataVoice
	{
		public string idVoice;
		public string idCharacter;
		public DataLanguage nameVoice = new DataLanguage ();
		public int indexRarity = 0;
		public string loadNameAssetAudio;
		public int versionAsset = 0;
		[NonSerialized] public AudioClip audioClip = null;
	}
}
