/*
 * Serializable message delivered to a player, with a read flag.
 */
using System;

namespace DataStruct{
    [Serializable]
    public class DataPlayerMessage
    {
        public string idPlayerMessage;
        public string idPlayer;
        public DataMessage dataMessage = new DataMessage();
        public bool isRead = false;
    }
}
