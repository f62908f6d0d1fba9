/*
 * Confirm popup for a diamond purchase. It reads the deal from "dealConfirmPurchase" and the
 * player's diamonds from "diamondConfirmPurchase", shows the item name, price and balances, and
 * closes with true on confirm or false on cancel.
 */
using static DataAPI;
using DataStruct;
using UnityEngine;

public class PopupConfirmPurchase : PageBase
{
	private UIPopupConfirmPurchase uiPopupConfirmPurchase;
	private UIPopupConfirmPurchase.Data dataUI;
	private DataItemDeal dataDeal;
	private int diamondPlayer;

	public override void Init()
	{
		base.Init();
		uiPopupConfirmPurchase = uiBase.GetComponent<UIPopupConfirmPurchase>();
		dataUI = new UIPopupConfirmPurchase.Data();
		dataDeal = Bank.ClientData.GetData("dealConfirmPurchase", new DataItemDeal());
		diamondPlayer = Bank.ClientData.GetData<int>("diamondConfirmPurchase");
		dataUI.bgName = dataDeal.dataItem.nameItem.Get;
		dataUI.unlockPrice = dataDeal.GetPriceDiamond;
		dataUI.currentDiamond = diamondPlayer;
		// Not clamped: 50 diamonds against a price of 80 shows -30.
		dataUI.leftDiamond = diamondPlayer - dataDeal.GetPriceDiamond;
		Bank.ConnectTexture2D.LoadTexture2D("thumbnailItem", dataDeal.dataItem.loadNameThumbnail, dataUI.helperTexture2D.HandleTexture2D, HandleFail);
		uiPopupConfirmPurchase._Init(dataUI);		
		OpenPage();

	}

	private void HandleFail(string _error)
	{
		Debug.Log(_error);
	}

	public void HandleConfirm()
	{
		SoundControlScript.PlaySound("pressbtn");
		ClosePopup(true, 0.4f);
	}

	public void HandleCancel()
	{
		SoundControlScript.PlaySound("pressbtn");
		ClosePopup(false, 0.4f);
	}
}
