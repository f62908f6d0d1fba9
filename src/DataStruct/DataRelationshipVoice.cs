/*
 * Serializable relationship voice for a character and costume. It holds a localized name, a rarity
 * index, an audio asset name and version, and a runtime-only AudioClip.
 */
using System;
using UnityEngine;

namespace DataStruct{
	[Serializable]
	public class DataRelationshipVoice
	{
		public string idRelationshipVoice;
		public string idCharacter;
		public string idCostume;
		public DataLanguage nameVoice = new DataLanguage ();
		public int indexRarity = 0;
		public string loadNameAssetAudio;
		public int versionAsset = 0;
		[NonSerialized] public AudioClip audioClip = null;
	}
}
