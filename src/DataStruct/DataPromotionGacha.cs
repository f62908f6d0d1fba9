/*
 * Serializable gacha promotion: a localized name and detail, start and end times stored as
 * strings, and an image name. It also has its own choice items and card rates.
 */
using System;
using System.Collections.Generic;

namespace DataStruct
{
    [Serializable]
    public class DataPromotionGacha
    {
        public string idPromotionGacha;
        public DataLanguage namePromotion = new DataLanguage();
		public DataLanguage detailPromotion = new DataLanguage();
		public string startTime;
        public string endTime;
		public string loadNameImage;

		public List<DataChoiceItemGacha> listChoiceItemGacha = new List<DataChoiceItemGacha>();
        public DataRateCardsGacha dataRateCardsGacha = new DataRateCardsGacha();
    }
}
