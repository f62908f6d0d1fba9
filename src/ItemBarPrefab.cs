/*
 * Shows one usable item row. Init copies the id, name, detail and amount from Data into the row
 * and its texts, and hooks the texture callback so the picture fills in when HelperTexture2D
 * supplies it. Clicking use passes the item id to actionClickUse.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ItemBarPrefab : UIBase
{
    [System.Serializable]
    public class Data
    {
        public Data()
        {
            id = "";
            itemNameTxt = "";
            itemDetailTxt = "";
            amount = 0;
            itemTexture = new HelperTexture2D();
        }
        public string id;
        public string itemNameTxt;
        public string itemDetailTxt;
        public int amount;
        public HelperTexture2D itemTexture;
    }
    public Data dataItem;
    public string id;
    public Text itemNameTxt;
    public Text itemDetailTxt;
    public int amount;
    public Text amountTxt;
    public RawImage itemPic;

    public System.Action<string> actionClickUse;
    public void Init(Data _data)
    {
        dataItem = _data;
        dataItem.itemTexture.SetActionTexture2D = HandleSetTexture;

        this.id = dataItem.id;
        this.itemNameTxt.text = dataItem.itemNameTxt;
        this.itemDetailTxt.text = dataItem.itemDetailTxt;
        this.amount = dataItem.amount;
        // For example, an amount of 5 shows as "x 5".
        this.amountTxt.text ="x "+ dataItem.amount.ToString();
    }
    void HandleSetTexture(Texture2D _texture)
    {
        itemPic.texture = _texture;
    }


    /// <summary>
    /// Does nothing when no listener is assigned.
    /// </summary>
    public void HandleOnUseClick()
    {
        if (actionClickUse != null)
        {
            actionClickUse(dataItem.id);
        }
    }
}
