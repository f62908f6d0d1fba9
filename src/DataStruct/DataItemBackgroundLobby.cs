/*
 * Serializable pairing of an item with a lobby background entry.
 */
using System;

namespace DataStruct
{
    [Serializable]
    public class DataItemBackgroundLobby
    {
        public DataItem dataItem = new DataItem();
        public DataBackgroundLobby dataBackgroundLobby = new DataBackgroundLobby();
    }
}
