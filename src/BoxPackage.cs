/*
 * Shows one package in a shop list. Init copies the price, amount and name from a Data record into
 * the texts, shows a loader in place of the picture, and sets the currency display from indexType.
 * The picture arrives later through HandleSetTexture, which Init assigns as the record's texture
 * callback. A buy press hands the record's id to whatever the owner assigned to actionBuyPackage;
 * the OnButtonPackageClick event is not raised here.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BoxPackage : UIBase
{
    [System.Serializable]
    public class Data
    {
        public string id;
        public int indexType;
        public float packagePrice;
        public int amountGet;
        public string nameGacha;
        public string strCurrency;
        public HelperTexture2D itemTexture;

        public Data()
        {
            id = "";
            indexType = 0;
            packagePrice = 0f;
            amountGet = 0;
            nameGacha = "";
            strCurrency = "";
            itemTexture = new HelperTexture2D();
        }
    }

    public GameObject objLoad;

    [System.Serializable]
    public class EventOnButtonPackageClick : UnityEngine.Events.UnityEvent<string> { }

 

    public EventOnButtonPackageClick OnButtonPackageClick;

    public Data dataUI;

    public Text packagePriceTxt;
    public Text txtGet;
    public Text txtName;

    public RawImage itemPic;

    public Image sellTypeImage;
    public Text bahtTxt;


    public Sprite coinSprite;
    public Sprite diamondSprite;

    public int index;


    public Action<string> actionBuyPackage;

    public void Init(Data _data)
    {
        dataUI = _data;
        // "#,0.##" groups thousands and keeps at most two decimals, with no trailing zeros, so
        // 1234.5 shows as 1,234.5 and 99 as 99.
        packagePriceTxt.text = dataUI.packagePrice.ToString("#,0.##");
        txtGet.text = dataUI.amountGet.ToString();
        txtName.text = dataUI.nameGacha;

        // The loader stays on and the picture stays hidden until HandleSetTexture runs, so a
        // texture that never arrives leaves the loader showing.
        objLoad.SetActive(true);
        itemPic.gameObject.SetActive(false);
        dataUI.itemTexture.SetActionTexture2D = HandleSetTexture;

        SetSellTypeImage(dataUI.indexType);
    }

    void HandleSetTexture(Texture2D _texture)
    {
        itemPic.texture = _texture;

        objLoad.SetActive(false);
        itemPic.gameObject.SetActive(true);
    }

    public void HandleOnBuyPackageClick()
    {
        if (actionBuyPackage != null)
        {
            actionBuyPackage.Invoke(dataUI.id);
        }
    }


    private void SetSellTypeImage(int _indexType)
    {
        switch (_indexType)
        {
            // Any other indexType leaves the icon and the currency text in their current state.
            default:
                break;
            case 0://Baht
                sellTypeImage.gameObject.SetActive(false);
                bahtTxt.text = dataUI.strCurrency;
                bahtTxt.gameObject.SetActive(true);
                break;
            case 1://Coin
                sellTypeImage.sprite = coinSprite;
                sellTypeImage.gameObject.SetActive(true);
                bahtTxt.gameObject.SetActive(false);
                break;
            // Diamond price: same as the coin case but with the diamond sprite.
            case 2:
                sellTypeImage.sprite = diamondSprite;
                sellTypeImage.gameObject.SetActive(true);
                bahtTxt.gameObject.SetActive(false);
                break;
        }


    }

}
