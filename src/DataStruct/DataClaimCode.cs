/*
 * Serializable claim code record: a list of code strings, the reward items it grants, and a second
 * string list named listClaim.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace DataStruct{
	[Serializable]
	public class DataClaimCode
	{
		public string idClaimCode;
		public List<string> listCodeClaim = new List<string>();
		public List<DataItemReward> listItemReward = new List<DataItemReward>();
		public List<string> listClaim = new List<string>();
	}
}
