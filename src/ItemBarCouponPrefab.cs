/*
 * Shows one coupon row. Init copies the id, name, detail and an "x N" amount into the texts and
 * hooks the texture callback, so the picture appears when HelperTexture2D delivers it.
 * SetUseButton switches the button between its Select and UnSelect looks, and a click reports the
 * id and the current selection to actionUseClick.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ItemBarCouponPrefab : UIBase
{
    [System.Serializable]
    public class Data
    {
        public Data()
        {
            id = "";
            itemName = "";
            itemDetail = "";
            amount = 0;
            itemTexture = new HelperTexture2D();
        }
        public string id;
        public string itemName;
        public string itemDetail;
        public int amount;
        public HelperTexture2D itemTexture;
    }
    public Data dataItem;
    public string id;
    public Text itemNameTxt;
    public Text itemDetailTxt;
    public Text amountTxt;
    public RawImage itemPic;
    public Image buttonImage;
    public Text buttonTxt;
    public Sprite spriteSelect;
    public Sprite spriteUnSelect;
    public bool isSelect;
    public System.Action<string, bool> actionUseClick;
    public void Init(Data _data)
    {
        dataItem = _data;
        dataItem.itemTexture.SetActionTexture2D = HandleSetTexture;

        this.id = dataItem.id;
        this.itemNameTxt.text = dataItem.itemName;
        this.itemDetailTxt.text = dataItem.itemDetail;
        amountTxt.text = "x " + dataItem.amount.ToString();
    }
    void HandleSetTexture(Texture2D _texture)
    {
        itemPic.texture = _texture;
    }

    /// <summary>
    /// When selected, the button reads "UnSelect" on spriteUnSelect with white text; otherwise it
    /// reads "Select" on spriteSelect with black text.
    /// </summary>
    public void SetUseButton(bool _isSelect)
    {
        isSelect = _isSelect;
        if (_isSelect)
        {
            buttonTxt.text = "UnSelect";
            buttonImage.sprite = spriteUnSelect;
            buttonTxt.color = Color.white;
        }
        else
        {
            buttonTxt.text = "Select";
            buttonImage.sprite = spriteSelect;
            buttonTxt.color = Color.black;
        }
    }
    /// <summary>
    /// isSelect is sent as it stands, because clicking does not change it; the look changes only
    /// when SetUseButton is called again.
    /// </summary>
    public void HandleOnUseClick()
    {
        if (actionUseClick != null)
        {
            actionUseClick(dataItem.id, isSelect);
        }
    }
}
