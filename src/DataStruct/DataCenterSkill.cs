/*
 * Serializable center-skill record with a localized name and description and one stat entry per
 * skill level. DataMemberCard uses the number of stat entries as the skill's maximum level.
 */
using System.Collections.Generic;
using UnityEngine;
using ExtDB;
using System;

namespace DataStruct
{
    [System.Serializable]
    public class DataCenterSkill
    {
        public string idCenterSkill;
        public DataLanguage nameCenterSkill;
        public int indexCenterSkill;
        public DataLanguage detailSkill;
        public List<DataStatSkill> listStatSkill;

        public DataCenterSkill()
        {
            listStatSkill = new List<DataStatSkill>();
            nameCenterSkill = new DataLanguage();
            detailSkill = new DataLanguage();
        }
    }
}
