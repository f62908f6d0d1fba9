/*
 * Serializable shop deal for one item, priced in coin, diamond or cash, with optional sale prices.
 * The sale-aware getters feed GetPrice and GetIndexTypePrice. The name and thumbnail fall back to
 * the wrapped item, and the purchase id depends on the running platform.
 */
using System;
using UnityEngine;

namespace DataStruct
{
    [Serializable]
    public class DataItemDeal
    {
        public string idItemDeal;
		public int indexDeal = 0;
		public DataLanguage nameDeal = new DataLanguage();
		public DataLanguage detailDeal = new DataLanguage();
		public DataItem dataItem = new DataItem();
		public int amount = 0;
		public int coin = 0;
		public int diamond = 0;
		public float cash = 0.0f;
		public int saleCoin = 0;
		public int saleDiamond = 0;
		public float saleCash = 0.0f;
		public string strCurrency = "฿";
		public string loadNameThumbnail;
        public string idPurchaseAndroid;
        public string idPurchaseIos;

        public string GetIDPurchase
        {
            get
            {
                // Returns the iOS id on OSXPlayer and IPhonePlayer and the Android id on Android.
                // Any other platform gets an empty string.
                switch (Application.platform)
                {
                    case RuntimePlatform.OSXPlayer:
					case RuntimePlatform.IPhonePlayer:
                        return idPurchaseIos;
                    case RuntimePlatform.Android:
                        return idPurchaseAndroid;
                    default:
                        return "";
                }
            }
        }

		public string GetNameDeal{
			get{
				if(string.IsNullOrEmpty(nameDeal.Get)){
					// Writes the item's name into nameDeal instead of only returning it, so later
					// reads skip this fallback.
					nameDeal = dataItem.nameItem;
				}
				return nameDeal.Get;
			}
		}

		public string GetLoadNameThumbnail{
			get{
				if(string.IsNullOrEmpty(loadNameThumbnail)){
					return dataItem.loadNameThumbnail;
				}
				return loadNameThumbnail;
			}
		}

		public int GetIndexTypePrice{
			get{
				int _type = 0;
				// Returns 0 with neither coin nor diamond, 1 for coin and 2 for diamond. Diamond
				// is checked last, so it wins when both are set.
				if(GetPriceCoin > 0){
					_type = 1;
				}
				if(GetPriceDiamond > 0){
					_type = 2;
				}
				return _type;
			}
		}

		public float GetPrice{
			get{
				float _price = 0.0f;
				// Later checks override earlier ones. For example, cash 1.99 with coin 100 gives
				// 100.0.
				if (GetPriceCash > 0.0f) {
					_price = GetPriceCash;
				}
				if(GetPriceCoin > 0){
					_price = GetPriceCoin;
				}
				if(GetPriceDiamond > 0){
					_price = GetPriceDiamond;
				}
				return _price;
			}
		}

		public int GetPriceCoin{
			get{
				int _price = coin;
				// A positive sale price replaces the base price. Coin 100 with saleCoin 80 gives
				// 80, while saleCoin 0 leaves 100.
				if(saleCoin > 0){
					_price = saleCoin;
				}
				return _price;
			}
		}

		public int GetPriceDiamond{
			get{
				int _price = diamond;
				if(saleDiamond > 0){
					_price = saleDiamond;
				}
				return _price;
			}
		}

		public float GetPriceCash{
			get{
				float _price = cash;
				if(saleCash > 0){
					_price = saleCash;
				}
				return _price;
			}
		}
    }
}
