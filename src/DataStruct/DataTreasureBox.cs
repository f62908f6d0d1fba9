/*
 * Serializable treasure box that sells a set of item deals for coin or diamonds. Deals and their
 * drop amounts are parallel lists matched by index. The box type comes from the item of its first
 * deal. Its price getters use the same diamond-over-coin order as packs, with no cash option.
 */
using System;
using System.Collections.Generic;

namespace DataStruct{
	[Serializable]
	public class DataTreasureBox
	{
        public string idTreasureBox;
		public DataLanguage nameTreasureBox = new DataLanguage();
		public DataLanguage detailTreasureBox = new DataLanguage();
		public List<DataItemDeal> listItemDeal = new List<DataItemDeal>();
        public List<int> listAmountDropItemDeal = new List<int>();
		public int amountReceive = 0;
		public int priceCoin = 0;
		public int priceDiamond = 0;
		public string loadNameThumbnail;

        public int GetIndexTypeItem{
			get{
                int _index = 0;
                // An empty list or a null first item gives type 0. Otherwise only the first deal's
                // item type is used.
                if (listItemDeal.Count > 0 && listItemDeal[0].dataItem != null)
                {
                    _index = listItemDeal[0].dataItem.indexType;
                }
                return _index;
			}
		}

        public int GetIndexTypePrice{
			get{
				// Returns 0 when free, 1 for coin and 2 for diamond. Diamond wins when both are
				// set.
				int _type = 0;
				if(priceCoin > 0){
					_type = 1;
				}
				if(priceDiamond > 0){
					_type = 2;
				}
				return _type;
			}
		}

		public int GetPrice{
			get{
				// For example, priceCoin 100 with priceDiamond 10 returns 10, the diamond price.
				int _price = 0;
				if(priceCoin > 0){
					_price = priceCoin;
				}
				if(priceDiamond > 0){
					_price = priceDiamond;
				}
				return _price;
			}
		}

		public int GetCostCoinItems{
			get{
				// Sums the base coin field of each deal and ignores sale prices. The diamond and
				// cash sums below follow the same pattern.
				int _cost = 0;
				for (int i = 0; i < listItemDeal.Count; i++) {
					_cost += listItemDeal [i].coin;
				}
				return _cost;
			}
		}

		public int GetCostDiamondItems{
			get{
				int _cost = 0;
				for (int i = 0; i < listItemDeal.Count; i++) {
					_cost += listItemDeal [i].diamond;
				}
				return _cost;
			}
		}

		public float GetCostCashItems{
			get{
				float _cost = 0.0f;
				for (int i = 0; i < listItemDeal.Count; i++) {
					_cost += listItemDeal [i].cash;
				}
				return _cost;
			}
		}

        public int GetAmountDropItemDeal(string _id){
            int _amount = 0;
            // Finds the first deal with the id and reads the drop amount at the same index. An
            // unknown id or a missing amount gives 0.
            for (int i = 0; i < listItemDeal.Count; i++){
                if(listItemDeal[i].idItemDeal == _id){
                    if(i >= listAmountDropItemDeal.Count){
                        break;
                    }
                    _amount = listAmountDropItemDeal[i];
                    break;
                }
            }
            return _amount;
        }
	}
}
