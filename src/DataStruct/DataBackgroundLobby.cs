/*
 * Serializable lobby background entry that pairs a localized name with an image asset name and its
 * version number.
 */
using System;

namespace DataStruct
{
    [Serializable]
    public class DataBackgroundLobby
    {
        public string idBackgroundLobby;
        public DataLanguage nameBackground = new DataLanguage();
        public string loadNameAssetImage;
        public int versionAssetImage = 0;
    }
}
