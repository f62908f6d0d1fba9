/*
 * Serializable victory pose entry for a character: a localized name, a rarity index and an
 * animation name.
 */
using System;

namespace DataStruct{
	[Serializable]
	public class DataVictoryPose
	{
		public string idVictoryPose;
		public string idCharacter;
		public DataLanguage nameVictoryPose = new DataLanguage ();
		public int indexRarity = 0;
		public string nameAnimate;
	}
}
