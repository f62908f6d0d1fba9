/*
 * Shows an item amount and its picture. Init writes the amount as "x " plus a grouped whole
 * number, so 2500 becomes "x 2,500". It also assigns HandleSetTexture as the record's texture
 * callback, which places the picture when called.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItemBox : UIBase 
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
        amountTxt.text = "x " +  dataItem.amount.ToString("n0");
        dataItem.itemTexture.SetActionTexture2D = HandleSetTexture;
    }

    void HandleSetTexture(Texture2D _texture)
    {
        itemPic.texture = _texture;
    }

  
}
