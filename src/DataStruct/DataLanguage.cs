/*
 * Holds one text in English and Thai. Get returns en when MemoryData.LoadDataInt("language", 0)
 * returns 0, and th for any other value.
 */
using UnityEngine;

namespace DataStruct {
    [System.Serializable]
    public class DataLanguage {

        [TextArea]
        public string en;
        [TextArea]
        public string th;

        public string Get { get { return MemoryData.LoadDataInt("language", 0) == 0 ? en : th; } }
    }
}
