/*
 * Serializable message: a localized title and content, a date stored as a string, and attached
 * reward items.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace DataStruct{
	[Serializable]
	public class DataMessage
	{
        public string idMessage;
		public DataLanguage nameMessage = new DataLanguage();
		public string dateMessage;
		public DataLanguage contentMessage = new DataLanguage();
        public List<DataItemReward> listItemReward = new List<DataItemReward>();
	}
}
