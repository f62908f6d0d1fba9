/*
 * Confirm popup for using a coupon item. Init shows the item name, detail and count, and previews
 * the count after using one. The picture arrives later through the HelperTexture2D callback.
 * Confirm and cancel clicks go to serialized UnityEvents, and open and close play the box
 * animator.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIPopupConfirmUseCoupon : UIBase
{
    [System.Serializable]
    public class Data
    {
        public string id;
        public string itemName;
        public string itemDetail;
        public int amount;
        public HelperTexture2D itemTexture;
        public Data()
        {
            id = "";
            itemName = "";
            itemDetail = "";
            amount = 0;
            itemTexture = new HelperTexture2D();
        }
    }

    public UIPopupConfirmUseCoupon.Data dataUI;
    public UnityEvent OnButtonConfirmClick;
    public UnityEvent OnButtonCancelClick;

    /// <summary>
    /// Count left after one use, computed in Init.
    /// </summary>
    private int sumAmount = 0;

    public Text itemNameTxt;
    public Text itemDetailTxt;
    public Text itemAmountTxt;
    public Text amountTxt;
    public Text sumAmountTxt;
    public RawImage itemPic;

    public Animator boxAnim;

    public void Init(UIPopupConfirmUseCoupon.Data _data)
    {
        dataUI = _data;
        // Amount 5 previews "5  >  4". Amount 0 gives "0  >  -1", because nothing here checks the
        // value.
        sumAmount = dataUI.amount - 1;
        itemNameTxt.text = dataUI.itemName;
        itemAmountTxt.text = "x " + dataUI.amount.ToString();
        itemDetailTxt.text = dataUI.itemDetail;
        amountTxt.text = "Amount";
        sumAmountTxt.text = dataUI.amount.ToString() + "  >  " + sumAmount.ToString();

        // The picture is set only when the helper calls HandleSetTexture.
        dataUI.itemTexture.SetActionTexture2D = HandleSetTexture;
        // Logs the preview text.
        Debug.Log(sumAmountTxt.text);
    }

    private void HandleSetTexture(Texture2D _texture)
    {
        itemPic.texture = _texture;
    }

    public void HandleOnConfirmClick()
    {
        OnButtonConfirmClick.Invoke();
    }
    public void HandleOnCancelClick()
    {
        OnButtonCancelClick.Invoke();
    }
    public override void OpenUI(Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        boxAnim.Play("ConfirmUseEnergyBoxOpen");
        FinishOpenUI();
    }

    public override void CloseUI(Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        boxAnim.Play("ConfirmUseEnergyBoxClose");
        FinishCloseUI();
    }
}
