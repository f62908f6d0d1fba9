/*
 * Serializable gacha definition: ids, a type index, localized texts and a thumbnail. Choice item
 * ids and a promotion id sit beside the matching objects.
 */
using System;
using System.Collections.Generic;

namespace DataStruct
{
    [Serializable]
    public class DataGacha
    {
        public string idGacha;
		public string idAlbumPlay;
		public int indexGachaType = 0;
        public DataLanguage nameGacha = new DataLanguage();
		public DataLanguage detailGacha = new DataLanguage();
		public string loadNameThumbnail;
        public List<string> listIdChoiceItemGacha = new List<string>();
        public DataRateCardsGacha dataRateCardsGacha = new DataRateCardsGacha();
        public string idPromotionGacha;

        /// <summary>
        /// These object fields pair with the id fields above: listIdChoiceItemGacha and
        /// idPromotionGacha.
        /// </summary>
        public List<DataChoiceItemGacha> listChoiceItemGacha = new List<DataChoiceItemGacha>();
        public DataPromotionGacha dataPromotionGacha = new DataPromotionGacha();

		/// <summary>
		/// True when the resolved promotion has an id.
		/// </summary>
		public bool IsPromotion{
			// Reads the id inside the promotion object rather than idPromotionGacha, so an empty
			// default object counts as no promotion.
			get{
				return !string.IsNullOrEmpty (dataPromotionGacha.idPromotionGacha);
			}
		}
    }
}
