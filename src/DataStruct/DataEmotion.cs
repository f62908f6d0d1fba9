/*
 * Serializable emotion entry for a character: a localized name, a rarity index and an animation
 * name.
 */
using System;

namespace DataStruct{
	[Serializable]
	public class DataEmotion
	{
		public string idEmotion;
		public string idCharacter;
		public DataLanguage nameEmotion = new DataLanguage ();
		public int indexRarity = 0;
		public string nameAnimate;
	}
}
