/*
 * Serializable challenge definition. It holds its condition, a reward id, a localized name and
 * detail, start and end times stored as strings, and a thumbnail name. Songs are kept twice, as
 * ids and as song objects.
 */
using System;
using System.Collections.Generic;

namespace DataStruct{
	[Serializable]
	public class DataChallenge
	{
		public string idChallenge;
		public DataConditionChallenge dataConditionChallenge = new DataConditionChallenge();
		public string idRewardChallenge;
		public DataLanguage nameChallenge = new DataLanguage ();
		public DataLanguage detailChallenge = new DataLanguage ();
		public string startTime;
		public string endTime;
		public string loadNameThumbnail;
		public List<string> listIdSongPlay = new List<string>();
		public List<DataSongPlay> listSongPlay = new List<DataSongPlay>();
	}
}
