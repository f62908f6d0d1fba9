/*
 * Shows one high-record panel (score, combo or clear). Init picks a header sprite and label from
 * the box type and prints the high value, then passes each entry of the data list to the item view
 * at the same position.
 */
using UnityEngine;
using UnityEngine.UI;
public class BoxScoreAchievement : MonoBehaviour
{
    [System.Serializable]
    public class Data
    {
        public ETypeBox    typeBox;
        public int       high;
        public System.Collections.Generic.List<ItemScoreAchievement.Data> listData;
        public Data()
        {
            listData    =   new System.Collections.Generic.List<ItemScoreAchievement.Data>();
        }
    }

    public enum ETypeBox
    {
        SCORE,
        COMBO,
        CLEAR,
    }
    public Sprite[]         spHeaders;
    public Image            imgHeader;
    public Text             txtHeader;
    public Text             txtHigh;
    public System.Collections.Generic.List<ItemScoreAchievement>  listItem;
    private Data dataBox;
    public void Init(Data _data)
    {
        dataBox =   _data;
        // spHeaders is indexed by the enum's ordinal, so it needs three sprites in SCORE, COMBO,
        // CLEAR order. For example, COMBO reads spHeaders[1] and produces the label "HIGH COMBO
        // :".
        imgHeader.sprite    =   spHeaders[(int)dataBox.typeBox];
        txtHeader.text      =   "HIGH " + dataBox.typeBox.ToString() + " :";
        txtHigh.text        =   dataBox.high.ToString("n0");
        // Entries past listItem.Count are dropped, and views past the data count keep what they
        // showed before, because they are neither cleared nor hidden.
        for(int i =0; i< dataBox.listData.Count; i++)
        {
            if(i < listItem.Count)
            {
                listItem[i].Init(dataBox.listData[i]);
            }
        }
    }
}
