/*
 * Asks the player to confirm using one energy bottle and sends the use request. Init reads the
 * bottle item and current energy from shared client data. OnLoadItem fills the model with the
 * item's detail, owned amount and energy points. Confirmation posts the player item id, and the
 * popup closes with the server's success flag.
 */
using UnityEngine;

public class PopupConfirmUseEnergy : PageBase
{
	private UIPopupConfirmUseEnergy uiPopupConfirmUseEnergy;
	private UIPopupConfirmUseEnergy.Data dataUI;
	private DataStruct.DataPlayerItem playerItemData;
	private int currentEnergy;

	public override void Init()
	{
		base.Init();
		uiPopupConfirmUseEnergy = uiBase.GetComponent<UIPopupConfirmUseEnergy>();

		dataUI = new UIPopupConfirmUseEnergy.Data();
		playerItemData = Bank.ClientData.GetData<DataStruct.DataPlayerItem>("energyBottle", new DataStruct.DataPlayerItem(), true);
		currentEnergy = Bank.ClientData.GetData<int>("currentEnergy", 0, true);

		OnLoadItem();
	}

	#region Layout

	private void OnLoadItem()
	{

		// This replaces the model created in Init, so any value set on that earlier instance is
		// discarded.
		dataUI = new UIPopupConfirmUseEnergy.Data()
		{
			itemDetail = playerItemData.dataItem.detailItem.Get,
			currentAmount = playerItemData.amountItem,
            currentEnergy = currentEnergy,
			itemEnergy = playerItemData.dataItem.pointItem, // เอาเลข point ที่ได้จาก API มาใส่
		};

		// The item box always shows an amount of one, independent of how many the player owns.
		dataUI.dataItemBox.amount = 1;

		Bank.ConnectTexture2D.LoadTexture2D("thumbnailItem", playerItemData.dataItem.loadNameThumbnail, dataUI.dataItemBox.itemTexture.HandleTexture2D, HandleFail);

		uiPopupConfirmUseEnergy.Init(dataUI);

		OpenPage();

	}
	#endregion

	#region Buttons
	public void OnClickConfirm()
    {
		SoundControlScript.PlaySound("pressbtn");
		DataAPI.DataActionUseItemEnergy dataPlayerItem = new DataAPI.DataActionUseItemEnergy()
		{
			idPlayerItem = playerItemData.idPlayerItem
		};
		AssetLoading.LoadingDefault("Use item energy...");
		Bank.ConnectAPI.RequestAPIAction<DataAPI.DataActionUseItemEnergy>("test_player_items/API_Action_Use_Item_Energy", "p1", dataPlayerItem, HandleUpgrade, HandleFail);
	}

	/// <summary>
	/// A failed or refused use still closes the popup, reporting false to the caller.
	/// </summary>
	private void HandleUpgrade(bool _success)
	{
		AssetLoading.CloseLoading();
		if (_success)
		{
			ClosePopup(true, 0.4f);
		}
		else
		{
			ClosePopup(false, 0.4f);
		}
	}
	public void OnClickBack()
	{
		SoundControlScript.PlaySound("pressbtn");
		ClosePopup(false, 0.4f);
	}

	public void HandleFail(string error)
	{
		Debug.Log(error);

	}
	#endregion
}
