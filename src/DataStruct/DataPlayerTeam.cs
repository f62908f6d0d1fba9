/*
 * Serializable team of member cards that derives team totals from the cards. Each colour total
 * sums GetPowerCardPlayer over cards whose dataMemberCard.indexTypeColor matches: 0 for red, 1 for
 * green, 2 for blue. Cards with any other index count toward no colour. The Real variants and
 * GetPowerRealPointTeam scale a total by 0.1 and truncate it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DataStruct
{
    [System.Serializable]
    public class DataPlayerTeam
    {

        public string idPlayerTeam;
        public string idPlayer;
        public string nameTeam;
        public List<DataPlayerMemberCard> listPlayerMemberCard;

        public int GetRedPointTeam
        {
            get
            {
                int tmpPoint = 0;
                // The list is walked on every read; an empty list gives 0.
                for (int i = 0; i < listPlayerMemberCard.Count; i++)
                {
                    if (listPlayerMemberCard[i].dataMemberCard.indexTypeColor == 0)
                    {
                        tmpPoint += listPlayerMemberCard[i].GetPowerCardPlayer;
                    }
                }
                return tmpPoint;
            }
        }

        public int GetBluePointTeam
        {
            get
            {
                int tmpPoint = 0;
                for (int i = 0; i < listPlayerMemberCard.Count; i++)
                {
                    if (listPlayerMemberCard[i].dataMemberCard.indexTypeColor == 2)
                    {
                        tmpPoint += listPlayerMemberCard[i].GetPowerCardPlayer;
                    }
                }
                return tmpPoint;
            }
        }

        public int GetGreenPointTeam
        {
            get
            {
                int tmpPoint = 0;
                for (int i = 0; i < listPlayerMemberCard.Count; i++)
                {
                    if (listPlayerMemberCard[i].dataMemberCard.indexTypeColor == 1)
                    {
                        tmpPoint += listPlayerMemberCard[i].GetPowerCardPlayer;
                    }
                }
                return tmpPoint;
            }
        }

        /// <summary>
        /// Multiplying by 0.1f and casting truncates toward zero: a total of 157 gives 15, and a
        /// total of 9 gives 0.
        /// </summary>
        public int GetRedRealPointTeam { get { return (int)(GetRedPointTeam * 0.1f); } }
        public int GetGreenRealPointTeam { get { return (int)(GetGreenPointTeam * 0.1f); } }
        public int GetBlueRealPointTeam { get { return (int)(GetBluePointTeam * 0.1f); } }

        /// <summary>
        /// Sums GetHpCardPlayer over every card, whatever its colour.
        /// </summary>
        public int GetHpPointTeam
        {
            get
            {
                int tmpPoint = 0;
                for (int i = 0; i < listPlayerMemberCard.Count; i++)
                {
                    tmpPoint += listPlayerMemberCard[i].GetHpCardPlayer;
                }
                return tmpPoint;
            }
        }

        public DataPlayerTeam()
        {
            listPlayerMemberCard = new List<DataPlayerMemberCard>();
        }

        /// <summary>
        /// The bonus arguments are only passed on to CheckPowerBonus. For each card, it adds
        /// GetPowerBonusCardPlayer when that check returns true and GetPowerCardPlayer otherwise,
        /// then sums the chosen values.
        /// </summary>
        public int GetPowerTeam(int _bonusRed = 0, int _bonusBlue = 0, int _bonusGreen = 0)
        {
            int tmpPoint = 0;
            for (int i = 0; i < listPlayerMemberCard.Count; i++)
            {
                int power = 0;
                if (listPlayerMemberCard[i].CheckPowerBonus(_bonusRed, _bonusBlue, _bonusGreen))
                {
                    power = listPlayerMemberCard[i].GetPowerBonusCardPlayer;
                }
                else
                {
                    power = listPlayerMemberCard[i].GetPowerCardPlayer;
                }
                tmpPoint += power;
            }
            return tmpPoint;
        }

        /// <summary>
        /// Applies the same 0.1 scaling and truncation as the colour Real properties to the
        /// bonus-aware team power.
        /// </summary>
        public int GetPowerRealPointTeam(int _bonusRed = 0, int _bonusBlue = 0, int _bonusGreen = 0) { return (int)(GetPowerTeam(_bonusRed, _bonusBlue, _bonusGreen) * 0.1f); }

    }
}
