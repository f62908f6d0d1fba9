/*
 * Shows one shop row. Init stores a Data record, writes the name and detail, sets the price and
 * currency display from indexType, and fills the embedded ItemPrefab with the item record and its
 * amount label. A buy press sends the record's id to actionBuyItem, which the owner assigns.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShopItemBar : UIBase
{
    [System.Serializable]
    public class Data
    {
        public string id;
        public string productName;
        public string productDetail;
        public float price;
        public int indexType;
        public string strCurrency;
        public ItemPrefab.Data dataItem;

        public Data()
        {
            id = "";
            productName = "";
            productDetail = "";
            strCurrency = "";
            price = 0f;
            indexType = 0;
            dataItem = new ItemPrefab.Data();
        }


    }


    [System.Serializable]
    public class EventOnButtonBuyClick : UnityEngine.Events.UnityEvent<string> { }

    public EventOnButtonBuyClick OnButtonBuyClick;

    public Data dataItem;

    public Text productNameTxt;
    public Text productDetailTxt;
    public Text priceTxt;

    public ItemPrefab boxItem;

    public Image sellTypeImage;
    public Sprite coinSprite;
    public Sprite diamondSprite;

    public Action<string> actionBuyItem;

    public Text txtCurrency;

    public void Init(Data _data)
    {
        // Stored first because SetSellTypeImage reads the price and currency from this field, not
        // from its argument.
        dataItem = _data;
        productNameTxt.text = dataItem.productName;
        productDetailTxt.text = dataItem.productDetail;

        SetSellTypeImage(dataItem.indexType);

        boxItem.Init(dataItem.dataItem);
        // The label is "X " followed by the amount as FormatMoney.FormatNumber renders it.
        boxItem.SetStr("X " + FormatMoney.FormatNumber(dataItem.dataItem.amount));
    }


    private void SetSellTypeImage(int _indexType)
    {
        switch (_indexType)
        {
            // Any other indexType leaves the price text, icon and currency text unchanged, because
            // the price is written only inside the cases.
            default:
                break;
            case 0://Baht
                priceTxt.text = dataItem.price.ToString("#,0.##");
                sellTypeImage.gameObject.SetActive(false);

                txtCurrency.text = dataItem.strCurrency;
                txtCurrency.gameObject.SetActive(true);
                break;
            case 1://Coin
                // "n0" rounds to a whole number with group separators, so 1500 shows as 1,500 and
                // 12.6 as 13. The Baht case above keeps up to two decimals instead.
                priceTxt.text = dataItem.price.ToString("n0");
                sellTypeImage.sprite = coinSprite;
                sellTypeImage.gameObject.SetActive(true);

                txtCurrency.gameObject.SetActive(false);
                break;
            // Diamond price: same as the coin case but with the diamond sprite.
            case 2:
                priceTxt.text = dataItem.price.ToString("n0");
                sellTypeImage.sprite = diamondSprite;
                sellTypeImage.gameObject.SetActive(true);

                txtCurrency.gameObject.SetActive(false);
                break;
        }

    }

    public void HandleOnBuyItemClick()
    {
        if (actionBuyItem != null)
        {
            actionBuyItem.Invoke(dataItem.id);
        }
    }
}
