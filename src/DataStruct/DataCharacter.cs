/*
 * Serializable character profile: ids and names, a float rate, and thumbnail and image asset
 * names. Its profile fields include full name, home land and identity dialog as localized text.
 */
using System;

namespace DataStruct
{
    [Serializable]
    public class DataCharacter
    {
        public string idCharacter;
        public string nameCharacter;
		public string codeName;
        public float rateCharacter = 0.0f;
        public string loadNameThumbnail;
		public string loadNameImage;
		public DataLanguage fullName = new DataLanguage();
		public string positonGroup;
		public string akaName;
		public string birthDate;
		public string bloodGroup;
		public DataLanguage homeLand = new DataLanguage();
		public int heightMember = 0;
		public DataLanguage dialogIdentity = new DataLanguage();
    }
}
