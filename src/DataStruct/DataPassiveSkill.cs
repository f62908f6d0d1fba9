/*
 * Serializable passive-skill record with a localized name and description and one stat entry per
 * level. DataMemberCard uses the stat entry count as the skill's maximum level.
 */
using System.Collections.Generic;
using UnityEngine;
using ExtDB;
using System;

namespace DataStruct
{
    [System.Serializable]
    public class DataPassiveSkill
    {
        public string idPassiveSkill;
        public DataLanguage namePassive;
        public int indexPassive;
        public DataLanguage detailSkill;
        public List<DataStatSkill> listStatSkill;

        public DataPassiveSkill()
        {
            listStatSkill = new List<DataStatSkill>();
            namePassive = new DataLanguage();
            detailSkill = new DataLanguage();
        }
    }
}
