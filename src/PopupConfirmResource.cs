/*
 * Confirm popup for spending a resource. It reads the resource type, credit and price from client
 * data, picks the coin or diamond display, and closes with true on confirm or false on cancel.
 */
using static DataAPI;
using DataStruct;
using UnityEngine;

public class PopupConfirmResource : PageBase
{
	private UIPopUpConfirmResource uiPopUpConfirmResource;
	public UIPopUpConfirmResource.Data dataUI;

	int indexTypeResource;

	private int credit;
	private int price;

	public override void Init()
	{
		base.Init();
		uiPopUpConfirmResource = uiBase.GetComponent<UIPopUpConfirmResource>();
		dataUI = new UIPopUpConfirmResource.Data();

		// -1 when unset, which falls through to the coin display below.
		indexTypeResource = Bank.ClientData.GetData<int>("indexTypeResource", -1);
		credit = Bank.ClientData.GetData<int>("credit", 0);
		price= Bank.ClientData.GetData<int>("price", 0);

		OnLoadUI();
	}

	private void OnLoadUI()
	{
		dataUI = new UIPopUpConfirmResource.Data()
		{
			_currentCredit = credit,
			_price = price
		};
		UIPopUpConfirmResource.TypeDisplay _typedisplay = UIPopUpConfirmResource.TypeDisplay.coin;
		// 2 selects the diamond display. 1 and every other value, including the default -1, keep
		// coin.
		switch (indexTypeResource)
		{
			case 1:
				_typedisplay = UIPopUpConfirmResource.TypeDisplay.coin;
				break;
			case 2:
				_typedisplay = UIPopUpConfirmResource.TypeDisplay.dimond;
				break;
			default:
				break;
		}
		uiPopUpConfirmResource.Init(dataUI, _typedisplay);
		OpenPage();
	}

	public void OnClickConfirm()
	{
		// Confirming plays the "pay" sound instead of the usual button sound.
		SoundControlScript.PlaySound("pay");
		ClosePopup(true, 0.4f);
	}

	public void OnClickCancel()
	{
		SoundControlScript.PlaySound("pressbtn");
		ClosePopup(false, 0.4f);
	}

	public void HandleFail(string error)
	{
		Debug.Log(error);
	}
}
