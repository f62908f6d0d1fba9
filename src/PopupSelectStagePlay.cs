/*
 * Lists the stage-play backgrounds on sale, marks the ones the player does not own as locked, and
 * lets the player select one or buy a locked one with diamonds. LoadData sends three requests at
 * once. Each handler stores its result and increments a shared counter, and SetUI runs once the
 * third has arrived. Buying stores the deal and the diamond count in Bank.ClientData, opens a
 * confirmation popup, sends the buy action on confirm, and reloads all three lists after a
 * successful purchase. Selecting stores the id under "idStagePlayTheater" and closes with true.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DataStruct;
using static DataAPI;
using DataPlayerItem = DataStruct.DataPlayerItem;

public class PopupSelectStagePlay : PageBase {
	UIPopupSelectBackGround uiPopupSelectBackground;
	public UIPopupSelectBackGround.Data dataUI;

	private DataPlayer dataPlayer;
	public List<DataItemDeal> listItemDeal;
	public List<DataPlayerItem> listItemPlayer;

	public string idStagePlayTheater;
	/// <summary>
	/// Counts how many of the three loads have completed since the last LoadData.
	/// </summary>
	int countDataHandle;

	DataItemDeal dealConfirmPurchase;
	int diamondConfirmPurchase;

	public override void Init () {
		base.Init ();

		uiPopupSelectBackground = uiBase.GetComponent<UIPopupSelectBackGround> ();
		// Falls back to "st_1" when no selection has been stored.
		idStagePlayTheater = Bank.ClientData.GetData<string> ("idStagePlayTheater", "st_1");

		LoadData ();
	}

	void LoadData () {
		// Reset so a reload after a purchase waits for all three fresh responses before
		// rebuilding.
		countDataHandle = 0;
		Bank.ConnectAPI.RequestAPIPlayer<PlayerDataPlayer> ("test_players/API_Player_Data_Player", "p1", HandlePlayerDataPlayer, HandleFail<PlayerDataPlayer>);
		Bank.ConnectAPI.RequestAPI<DataListItemDeal> ("test_item_deals/API_DataList_ItemDeal_StagePlay", HandleDataListItemDeal, HandleFail<DataListItemDeal>);
		Bank.ConnectAPI.RequestAPIPlayer<PlayerDataListItem> ("test_player_items/API_Player_DataList_Item_StagePlay", "p1", HandleDataListItemPlayer, HandleFail<PlayerDataListItem>);
	}

	void HandlePlayerDataPlayer (PlayerDataPlayer _data) {
		dataPlayer = _data.data;
		CheckDataHandleConfirm ();
	}

	void HandleDataListItemDeal (DataListItemDeal _dataList) {
		listItemDeal = _dataList.listData;
		CheckDataHandleConfirm ();
	}

	void HandleDataListItemPlayer (PlayerDataListItem _dataList) {
		listItemPlayer = _dataList.listData;
		CheckDataHandleConfirm ();
	}

	void HandleFail(string _error){
		Debug.Log (_error);
	}

	void CheckDataHandleConfirm () {
		countDataHandle++;
		// The UI is built only on the third arrival, whatever order the responses come in.
		if (countDataHandle >= 3) {
			SetUI ();
		}
	}

	private void SetUI () {
		dataUI = new UIPopupSelectBackGround.Data ();
		dataUI.idSelect = idStagePlayTheater;

		for (int i = 0; i <listItemDeal.Count ; i++) {
			BackGroundSlot.Data tempItemStore = new BackGroundSlot.Data ();
			// The slot id is the item's idLink, which CheckDeal matches on later; the lock state
			// instead compares idItem.
			tempItemStore.idBG = listItemDeal [i].dataItem.idLink;
			tempItemStore.bgName = listItemDeal [i].dataItem.nameItem.Get;
			tempItemStore.unLockPrice = listItemDeal [i].GetPriceDiamond;
			tempItemStore.LockOn = CheckLockStagePlay (listItemDeal [i].dataItem.idItem);

			Bank.ConnectTexture2D.LoadTexture2D ("thumbnailItem", listItemDeal [i].GetLoadNameThumbnail, tempItemStore.helperTexture2D.HandleTexture2D, HandleFail);
			dataUI.listdataBackGroundSlot.Add (tempItemStore);
		}

		uiPopupSelectBackground._Init (dataUI);
		OpenPage ();
	}

	/// <summary>
	/// Locked unless the player owns an item with the same idItem, so an empty player item list
	/// locks every slot.
	/// </summary>
	bool CheckLockStagePlay (string _idItem) {
		for (int i = 0; i < listItemPlayer.Count; i++) {
			if (listItemPlayer [i].dataItem.idItem == _idItem) {
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Returns an empty DataItemDeal when no deal has this idLink.
	/// </summary>
	DataItemDeal CheckDeal (string _id) {
		for (int i = 0; i < listItemDeal.Count; i++) {
			if (listItemDeal [i].dataItem.idLink == _id) {
				return listItemDeal [i];
			}
		}

		return new DataItemDeal ();
	}

	public void HandleBuyStagePlay (string _id) {
		SoundControlScript.PlaySound ("pressbtn",false);
		dealConfirmPurchase = CheckDeal (_id);

		diamondConfirmPurchase = dataPlayer.diamond;
		Debug.Log ("diamondConfirmPurchase >>> " + diamondConfirmPurchase);
		Debug.Log ("dealConfirmPurchase.GetPriceDiamond >>> " + dealConfirmPurchase.GetPriceDiamond);
		// The confirmation opens only when the diamonds cover the price; otherwise the click just
		// plays the sound and logs.
		if (diamondConfirmPurchase >= dealConfirmPurchase.GetPriceDiamond) {
			Bank.ClientData.SetData<DataItemDeal> ("dealConfirmPurchase", dealConfirmPurchase);
			Bank.ClientData.SetData<int> ("diamondConfirmPurchase", diamondConfirmPurchase);

			CallPopupPage (OrderPages.EPage.PopupConfirmPurchase, HandleCloseConfirmPurchase);
		}
	}

	/// <summary>
	/// Relies on dealConfirmPurchase still holding the deal set in HandleBuyStagePlay.
	/// </summary>
	void HandleCloseConfirmPurchase (bool _isConfirm) {
		if (_isConfirm) {
			DataActionBuyItem action = new DataActionBuyItem ();
			action.idItemDeal = dealConfirmPurchase.idItemDeal;
			Bank.ConnectAPI.RequestAPIAction<DataActionBuyItem> ("test_item_deals/API_Action_Buy_StagePlay", "p1", action, HandleActionBuyItem, HandleFail<DataActionBuyItem>);		
		}
	}

	void HandleActionBuyItem (bool _isConfirm) {

		if (_isConfirm) {
			// Reloading resets the counter, rebuilds the slots and calls OpenPage again.
			LoadData ();
		}
	}

	void HandleFailPurchase (string _error) {
		Debug.Log (_error);
	}

	public void HandleSelectBackground (string _id) {
		SoundControlScript.PlaySound ("clickcard", false);
		Bank.ClientData.SetData<string> ("idStagePlayTheater", _id);
		ClosePopup (true);
	}

	public void HandleBack () {
		SoundControlScript.PlaySound ("pressbtn",false);
		ClosePopup (false);
	}
}
