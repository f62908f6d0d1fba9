/*
 * Serializable card rate table that keeps member card ids and their amounts as parallel lists
 * matched by index.
 */
using System;
using System.Collections.Generic;

namespace DataStruct
{
    [Serializable]
    public class DataRateCardsGacha
    {
        public string idRateCardsGacha;
		public List<string> listIdMemberCard = new List<string>();
		public List<int> listAmountCard = new List<int>();

		public int GetAmountCard(string _id){
			int _amount = 0;

			// Returns the amount at the first matching id. An unknown id, or a match past the end
			// of listAmountCard, gives 0.
			for (int i = 0; i < listIdMemberCard.Count; i++) {
				if (_id == listIdMemberCard [i]) {
					if(i >= listAmountCard.Count){
						break;
					}

					_amount = listAmountCard [i];
					break;
				}
			}

			return _amount;
		}

		public int GetAllAmountCard{
			get{
				int _amount = 0;

				// Sums every amount, including any without a matching id. For example, amounts 5,
				// 3 and 2 give 10.
				for (int i = 0; i < listAmountCard.Count; i++) {
					_amount += listAmountCard [i];
				}

				return _amount;
			}
		}
    }
}
