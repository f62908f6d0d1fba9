/*
 * Serializable bundle of item deals sold together at its own coin, diamond or cash price. Price
 * type and price follow the same diamond-over-coin-over-cash order as single deals. However, they
 * read the pack fields directly and ignore sale prices. The Cost getters add up the base prices of
 * the contained deals.
 */
using System;
using System.Collections.Generic;

namespace DataStruct{
	[Serializable]
	public class DataPackItem
	{
        public string idPackItem;
		public DataLanguage namePackItem = new DataLanguage();
		public DataLanguage detailPackItem = new DataLanguage();
		public List<DataItemDeal> listItemDeal = new List<DataItemDeal>();
		public int priceCoin = 0;
		public int priceDiamond = 0;
		public float priceCash = 0.0f;
		public string strCurrency = "฿";
		public string loadNameThumbnail;
        public string idPurchaseAndroid;
        public string idPurchaseIos;

        /// <summary>
        /// The constructor sets the currency symbol again, to the same value as the field
        /// initializer.
        /// </summary>
        public DataPackItem(){
			strCurrency = "฿";
		}

		public string GetIDPurchase {
            get
            {
                // Uses the same switch as a single deal: the iOS id on OSXPlayer and IPhonePlayer,
                // the Android id on Android, and an empty string elsewhere.
                switch (UnityEngine.Application.platform)
                {
                    case UnityEngine.RuntimePlatform.OSXPlayer:
					case UnityEngine.RuntimePlatform.IPhonePlayer:
                        return idPurchaseIos;
                    case UnityEngine.RuntimePlatform.Android:
                        return idPurchaseAndroid;
                    default:
                        return "";
                }
            }
        }

        /// <summary>
        /// Returns 0 for cash-only or free, 1 for coin and 2 for diamond. Diamond wins when both
        /// coin and diamond are set.
        /// </summary>
        public int GetIndexTypePrice{
			get{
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

		/// <summary>
		/// For example, priceCash 4.99, priceCoin 0 and priceDiamond 50 give 50. The float result
		/// also carries the integer coin and diamond prices.
		/// </summary>
		public float GetPrice{
			get{
				float _price = 0.0f;
				if(priceCash > 0.0f){
					_price = priceCash;
				}
				if(priceCoin > 0){
					_price = priceCoin;
				}
				if(priceDiamond > 0){
					_price = priceDiamond;
				}
				return _price;
			}
		}

		/// <summary>
		/// Sums each deal's base coin field and ignores saleCoin; an empty list gives 0. The
		/// diamond and cash totals below work the same way.
		/// </summary>
		public int GetCostCoinItems{
			get{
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
	}
}
