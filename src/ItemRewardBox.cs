/*
 * Shows one daily login reward box. Init hides the picture behind a loading object and fills the
 * amount, day and completed mark. The texture callback later swaps the loader for the picture.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ItemRewardBox : UIBase
{
    [Serializable]
    public class Data
    {
        public string id;
        public int amount;
        public int dayWeek;
        public bool isComplete;

        public UIBase.HelperTexture2D itemTexture;
        public Data()
        {
            this.id = "";
            this.amount = 0;
            this.isComplete = false;
            this.itemTexture = new UIBase.HelperTexture2D();
        }
    }

    public Data dataItem;
    public Text amountTxt;
    public Text dayTxt;
    public RawImage itemPic;
    public GameObject completeImage;

    public GameObject objLoad;

    public Image imgTap;
    public Sprite[] spTaps;

    public void Init(Data _data)
    {
        dataItem = _data;
        itemPic.gameObject.SetActive(false);
        objLoad.SetActive(true);
        dataItem.itemTexture.SetActionTexture2D = HandleSetTexture;
        // The "n0" format adds group separators and drops decimals, so 1500 shows as "x 1,500"
        // under an English culture.
        amountTxt.text = "x " + dataItem.amount.ToString("n0");
        dayTxt.text = "Day " + dataItem.dayWeek.ToString();
        completeImage.SetActive(dataItem.isComplete);
    }
    public void SetBigDay(bool _isBigDay = true)
    {
        // Reads index 1, so spTaps needs at least two sprites.
        imgTap.sprite = spTaps[1];
    }
    private void HandleSetTexture(Texture2D _texture)
    {
        itemPic.texture = _texture;
        itemPic.gameObject.SetActive(true);
        objLoad.SetActive(false);
    }
}
