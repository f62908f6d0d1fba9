/*
 * Serializable skill stat row for one skill level, with float point and time values.
 */
using System;

namespace DataStruct{
	[Serializable]
	public class DataStatSkill
	{
		public string idStatSkill;
		public int levelSkill = 0;
		public float pointSkill = 0.0f;
		public float timeSkill = 0.0f;
	}
}
