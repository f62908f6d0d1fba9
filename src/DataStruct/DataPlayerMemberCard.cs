/*
 * Serializable player-owned copy of a member card, with star, level, exp, enhance and relationship
 * state. Stats come from the card's rarity index, base power and base hp. Power grows with level,
 * hp grows with star, and max level is ten per star. Skill stats are looked up by enhance plus one
 * in the card's center and passive skill lists. The exp and relationship getters take their
 * constant as an argument.
 */
using System;

namespace DataStruct
{
    [Serializable]
    public class DataPlayerMemberCard
    {
		/// <summary>
		/// Multiplier applied by GetPowerBonusCardPlayer.
		/// </summary>
		private const float bonusPowerSong = 1.5f;

		public string idPlayerMemberCard;
		public string idPlayer;

		//---- Member Or Costume ID Server ----//
		public DataMemberCard dataMemberCard = new DataMemberCard();

		//---- Temp ID Server ----//
		public int star = 0;
		public int exp = 0;
		public int level = 0;
		public int enhance = 0;
		public int relationshipPoint = 0;
		public bool isTeam = false;
		public bool isLock = false;
		public bool isRelationship = false;

		public int GetMaxLevel{
			get{
				// For example, star 3 gives max level 30, and star 0 gives 0.
				return star * 10;
			}
		}

		public int GetBaseValue{
			get{
				// Rarity index 2 at level 5 gives (2+1)*5 = 15. This value feeds GetMaxExp and
				// GetExpToUpgrade.
				return (dataMemberCard.GetIndexRarity + 1) * level;
			}
		}

		public int GetMaxRelationshipPoint(int _con){
			// Returns the passed constant unchanged.
			return _con;
		}

		public int GetMaxExp(int _con){
			// Both this and GetExpToUpgrade multiply the base value by the caller's constant. Base
			// 15 with constant 100 gives 1500.
			return GetBaseValue * _con;
		}

		public int GetExpToUpgrade(int _con){
			return GetBaseValue * _con;
		}

		public int GetPowerCardPlayer{
			get{
                // Power adds 10 per rarity step for each level above 1. Base 200, rarity index 1
                // and level 5 give 200 + 20*4 = 280, and level 1 returns the base power.
                int _bonus = 10 * (dataMemberCard.GetIndexRarity + 1);
				return dataMemberCard.basePower + (_bonus * (level-1));
			}
		}

		public int GetPowerBonusCardPlayer{
			get{
				// Scales by 1.5, then the int cast truncates. So 280 gives 420 and 281 gives 421.
				return (int)(GetPowerCardPlayer * DataPlayerMemberCard.bonusPowerSong);
			}
		}

		public int GetPowerMaxCardPlayer{
			get{
                int _bonus = 10 * (dataMemberCard.GetIndexRarity + 1);
				// Applies the same formula at GetMaxLevel. Base 200, rarity index 1 and star 3
				// give 200 + 20*29 = 780.
				return dataMemberCard.basePower + (_bonus * (GetMaxLevel-1));
			}
		}

		public int GetHpCardPlayer{
			get{
                // Hp adds 5 per rarity step for each star above 1, not per level. Base 100, rarity
                // index 1 and star 3 give 100 + 10*2 = 120.
                int _bonus = 5 * (dataMemberCard.GetIndexRarity + 1);
                return dataMemberCard.baseHp + (_bonus * (star-1));
			}
		}

		public int GetPriceCard{
			get{
				return dataMemberCard.dataCardRarity.price;
			}
		}

		public int GetLevelSkill{
			get{
				// Skill level runs one ahead of enhance, so enhance 0 is skill level 1.
				return enhance+1;
			}
		}

		public DataStatSkill GetStatCenterSkill{
			get{
				// Starts from a fresh stat so that a missing level yields zero values rather than
				// null. The first entry whose levelSkill equals enhance+1 wins.
				DataStatSkill _conStatSkill = new DataStatSkill ();
				for (int i = 0; i < dataMemberCard.dataCenterSkill.listStatSkill.Count; i++) {
					if(enhance+1 == dataMemberCard.dataCenterSkill.listStatSkill[i].levelSkill){
						_conStatSkill = dataMemberCard.dataCenterSkill.listStatSkill [i];
						break;
					}
				}
				return _conStatSkill;
			}
		}

		public DataStatSkill GetStatPassiveSkill{
			get{
				// Performs the same lookup as the center skill, against the passive skill list.
				DataStatSkill _conStatSkill = new DataStatSkill ();
				for (int i = 0; i < dataMemberCard.dataPassiveSkill.listStatSkill.Count; i++) {
					if(enhance+1 == dataMemberCard.dataPassiveSkill.listStatSkill[i].levelSkill){
						_conStatSkill = dataMemberCard.dataPassiveSkill.listStatSkill [i];
						break;
					}
				}
				return _conStatSkill;
			}
		}

		public DataCharacter GetDataCharacter{
			get{
				return dataMemberCard.dataCharacter;
			}
		}

		public DataItemsEvolution GetDataItemsEvolution{
			get{
				// Evolution items are chosen by the current star.
				return dataMemberCard.dataEvolutionCard.GetDataItemsEvolution (star);
			}
		}

		/// <summary>
		/// A new card starts at star 1 and level 1, so its power and hp equal their base values.
		/// </summary>
		public DataPlayerMemberCard(){
			dataMemberCard = new DataMemberCard ();
			star = 1;
			level = 1;
		}

		public bool CheckPowerBonus(int _redBonus = 0, int _blueBonus = 0, int _greenBonus = 0){
			// Color index 0 checks _redBonus, 1 checks _greenBonus (the third parameter) and 2
			// checks _blueBonus. Any other color index returns false.
			if ((dataMemberCard.indexTypeColor == 0 && _redBonus > 0) || (dataMemberCard.indexTypeColor == 1 && _greenBonus > 0) || (dataMemberCard.indexTypeColor == 2 && _blueBonus > 0)) {
				return true;
			}
			return false;
		}

        public int GetPointStat(int _indexSort)
        {
            int _point = 0;
            // Only sort indexes 2, 4, 5, 7 and 8 map to a value; any other index gives 0.
            switch (_indexSort)
            {
                case 2:
                    {
                        _point = level;
                        break;
                    }
                case 4:
                    {
                        _point = star;
                        break;
                    }
                case 5:
                    {
                        _point = enhance;
                        break;
                    }
                case 7:
                    {
                        _point = GetPowerCardPlayer;
                        break;
                    }
                case 8:
                    {
                        _point = GetHpCardPlayer;
                        break;
                    }
            }
            return _point;
        }
	}
}
