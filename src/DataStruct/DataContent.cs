/*
 * Serializable data for one tutorial step: dialog text, a pointer RectTransform, a sprite and the
 * isSetRight flag.
 */
using UnityEngine;

namespace DataStruct {
    [System.Serializable]
    public class DataContent {

        public bool isSetRight = false;
        public DataLanguage dialog = new DataLanguage();
        public RectTransform rectPointer;
        public Sprite spTutorail;
    }
}
