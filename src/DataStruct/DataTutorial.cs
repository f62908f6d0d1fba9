/*
 * Serializable tutorial definition: id, localized name, order index, target page, content steps in
 * a list the constructor creates empty, and click-lock settings.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DataStruct {
    [System.Serializable]
    public class DataTutorial {

        public string idTutorial;
        public DataLanguage nameTutorial;
        public int indexTutorial;
        public OrderPages.EPage indexPage;
        public List<DataContent> listContent;
        public bool isLockClick;
        public RectTransform rectClick;

        public DataTutorial()
        {
            listContent = new List<DataContent>();
        }
    }
}
