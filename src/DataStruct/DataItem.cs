/*
 * Serializable item definition: a localized name and detail, a type index, a link id, a point
 * value, a start-item flag and a thumbnail asset name.
 */
using System;

namespace DataStruct
{
    [Serializable]
    public class DataItem
    {
        public string idItem;
		public DataLanguage nameItem = new DataLanguage();
		public int indexType = 0;
		public string idLink;
		public int pointItem = 0;
		public bool isStartItem = false;
		public DataLanguage detailItem = new DataLanguage();
        public string loadNameThumbnail;
    }
}
