/*
 * Shows one gift row. Init copies a Data record into the reward name, expiry and amount texts, and
 * assigns HandleSetTexture to the record's texture helper so the picture is set when that callback
 * runs. The collect handler passes the record id to whatever was assigned to actionCollectClick.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class GiftItemBar : UIBase
{
    [Serializable]
    public class Data
    {
        public string id;
        public string rewardName;
        public string dateTime;
        public int amount;
        public UIBase.HelperTexture2D itemTexture;
        public Data()
        {
            this.id = "";
            this.rewardName = "";
            this.dateTime = "";
            this.amount = 0;
            this.itemTexture = new UIBase.HelperTexture2D();
        }
    }

    public Data dataItem;
    public Text rewardNameTxt;
    public Text dateTimeTxt;
    public Text amountTxt;
    public RawImage itemPic;
    public Action<string> actionCollectClick;

    public void Init(Data _data)
    {
        dataItem = _data;
        dataItem.itemTexture.SetActionTexture2D = HandleSetTexture;
        rewardNameTxt.text = dataItem.rewardName;

        // The label is written first so an empty dateTime still shows it. A non-empty value is
        // parsed with its UTC or local kind kept, then shown in the current culture's short date
        // and time pattern.
        this.dateTimeTxt.text = "Exp Date : ";
        if (!string.IsNullOrEmpty(dataItem.dateTime))
        {
            this.dateTimeTxt.text = "Exp Date : " + DateTime.Parse(dataItem.dateTime, null, DateTimeStyles.RoundtripKind).ToString("g");
        }

        amountTxt.text = "x " + dataItem.amount.ToString();
    }
    private void HandleSetTexture(Texture2D _texture)
    {
        itemPic.texture = _texture;
    }
    public void HandleOnCollectClick()
    {
        if (actionCollectClick != null)
        {
            // Nothing is sent when no callback is attached.
            actionCollectClick(dataItem.id);
        }
    }
}
