/*
 * Shows an inbox item: a count label set at Init and a picture supplied later through the
 * HelperTexture2D callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemMessage : UIBase
{
    [System.Serializable]
    public class Data
    {
        public string id;
        public int amount;
        public HelperTexture2D itemTexture;

        public Data()
        {
            id = "";
            amount = 0;
            itemTexture = new HelperTexture2D();
        }
    }
    public Data dataItem;

    public Text amountTxt;
    public RawImage itemPic;

    public void Init(Data _data)
    {
        dataItem = _data;
        dataItem.itemTexture.SetActionTexture2D = HandleSetTexture;
        // Amount 3 shows as "x 3".
        amountTxt.text = "x " + dataItem.amount.ToString();
    }


    private void HandleSetTexture(Texture2D _texture)
    {
        itemPic.texture = _texture;
    }
}
