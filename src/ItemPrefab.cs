/*
 * Shows one reward item. Init hides the picture behind a loading animator until the texture
 * callback supplies it. It then writes the amount, a custom string, or the coin total into
 * amountTxt; the coin total is used when a coin object exists and coin is positive. Clicks raise
 * onClickItem with the item id.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ItemPrefab : UIBase
{
    [System.Serializable]
    public class EventClick : UnityEngine.Events.UnityEvent<string>
    {
    }
    [System.Serializable]
    public class Data
    {
        public Data()
        {
            id = "";
            amount = 0;
            strName = "";
            coin = 0;
            itemTexture = new HelperTexture2D();
            isNewItem = false;
            pointItem = 0;
        }
        public string id;
        public int amount;
        public string strName;
        public int coin;
        public HelperTexture2D itemTexture;
        public bool isNewItem;
        public int pointItem;
    }
    public EventClick onClickItem;
    public Data dataItem;
    public RawImage itemPic;
    public Text amountTxt;
    public Animator animSpLoad;
    public GameObject objCoin;

    /// <summary>
    /// The RGB components are written on a 0-255 scale and divided by 255 into Color's 0-1 range.
    /// </summary>
    Color colorCoin = new Color(255f/255f, 227f/255f, 134f / 255f);
    public void Init(Data _data)
    {
        dataItem = _data;
        itemPic.gameObject.SetActive(false);
        if(animSpLoad!=null)
        {
            animSpLoad.gameObject.SetActive(true);
        }
        dataItem.itemTexture.SetActionTexture2D = HandleSetTexture;
        // The text is reset to white because the coin branch below may have tinted an item that is
        // being initialized again.
        amountTxt.color = Color.white;
        // A non-empty strName replaces the "X n" amount text.
        if (string.IsNullOrEmpty(dataItem.strName))
        {
            SetNum(dataItem.amount);
        }
        else
        {
            SetStr(dataItem.strName);
        }

        if (objCoin != null)
        {
            objCoin.SetActive(false);
            // The coin display overrides the text set above. For example, coin 2500 shows as 2,500
            // in colorCoin, with the "n0" separator taken from the current culture.
            if (dataItem.coin > 0)
            {
                amountTxt.text = dataItem.coin.ToString("n0");
                amountTxt.color = colorCoin;
                objCoin.SetActive(true);
            }
        }
    }
    void SetNum(int _num)
    {
        amountTxt.text = "X " + _num.ToString("n0");
    }
    public void SetStr(string _str)
    {
        amountTxt.text = _str;
    }
    void HandleSetTexture(Texture2D _texture)
    {
        if (animSpLoad != null)
        {
            animSpLoad.gameObject.SetActive(false);
        }
        itemPic.texture = _texture;
        itemPic.gameObject.SetActive(true);
    }
    public void SetItemScale(float _scale)
    {
        transform.localScale = new Vector2(_scale, _scale);
    }
    public void OnClickItem()
    {
        onClickItem.Invoke(dataItem.id);
    }
}
