/*
 * Shows a sell confirmation for the cards whose ids were stored under "cardIdSelectedList", with
 * the price from "price" and the coin total before and after the sale. Init requests player data,
 * whose handler then requests the card list. OnLoadMemberCardData builds one UI card for each
 * selected id that matches a card in the list and opens the page. Confirm sends the id list to the
 * sell action and closes with the action's success flag.
 */
using System.Collections.Generic;
using UnityEngine;
using DataStruct;
using static DataAPI;

public class PopupSellmember : PageBase {
	UI_PopUpConfirmUpgradeMember uiPopupSellMember;
	public UI_PopUpConfirmUpgradeMember.Data dataUI;

	PlayerDataListMemberCard playerMemberCardLists;
	PlayerDataPlayer playerData;
	List<string> cardIdList;
	int price = 0;

	public override void Init () {
		base.Init ();
		uiPopupSellMember = uiBase.GetComponent<UI_PopUpConfirmUpgradeMember> ();
		dataUI = new UI_PopUpConfirmUpgradeMember.Data ();
		playerData = new PlayerDataPlayer ();
		playerMemberCardLists = new PlayerDataListMemberCard ();

		cardIdList = Bank.ClientData.GetData<List<string>> ("cardIdSelectedList", new List<string>());
		price = Bank.ClientData.GetData<int> ("price", 0);

		Bank.ConnectAPI.RequestAPIPlayer<PlayerDataPlayer> ("test_players/API_Player_Data_Player", "p1", HandleLoadPlayerData, HandleFail<PlayerDataPlayer>);
	}

	void HandleLoadPlayerData (PlayerDataPlayer _playerData) {
		playerData = _playerData; 
		Bank.ConnectAPI.RequestAPIPlayer<PlayerDataListMemberCard> ("test_player_member_cards/API_Player_DataList_MemberCard", "p1", HandleLoadPLayerMemberCardLists, HandleFail<PlayerDataListMemberCard>);
	}

	public void HandleLoadPLayerMemberCardLists (PlayerDataListMemberCard _playerMemberCardLists) {
		playerMemberCardLists = _playerMemberCardLists;
		OnLoadMemberCardData ();
	}

	void OnLoadMemberCardData () {
		// The coin shown after the sale is coin plus price; for example, 1,000 coins and a price
		// of 250 show 1,250.
		dataUI = new UI_PopUpConfirmUpgradeMember.Data (){
			_currentPriceCardSell = price,
			_currentCoinSell = playerData.data.coin,
			_nextCurrentCoinSell = playerData.data.coin+price
		};

		// Cards appear in the card list's order, not the order of the selection; an id listed
		// twice adds the card twice, and ids with no match add nothing.
		foreach(DataPlayerMemberCard item in playerMemberCardLists.listData){			
			foreach (string _item in cardIdList) {
				if(_item == item.idPlayerMemberCard){	
					UICardMember.Data tempData = new UICardMember.Data () {
						IdCard = item.idPlayerMemberCard,
						ColorCard = item.dataMemberCard.indexTypeColor,
						EnchanceCard = item.enhance,
						isLock = item.isLock,
						isTeam = item.isTeam,
						LevelCard = item.level,
						RareRityCard = item.dataMemberCard.GetIndexRarity,
						StarCard = item.star
					};

					Bank.ConnectTexture2D.LoadTexture2D("thumbnailCardMember",item.dataMemberCard.loadNameThumbnail, tempData.ImgCharCard.HandleTexture2D, HandleFail);
					dataUI.dataPopUpSelectMember.listDataCard.Add (tempData);
				}
			}
		}
	
		uiPopupSellMember.Init (dataUI, UI_PopUpConfirmUpgradeMember.TypeDisplay.PopUpConfirmSell);
		OpenPage ();
	}

	public void OnClickConfirm () {

		SoundControlScript.PlaySound ("pressbtn", false);
		// The local coin total is set before the server answers.
		playerData.data.coin = dataUI._nextCurrentCoinSell;

		AssetLoading.LoadingDefault ("Sell member...");
		DataActionSellMember tempdata = new DataActionSellMember ();

		// Copies the ids into a new list for the action instead of passing cardIdList itself.
		tempdata.listIdPlayerMemberCard = new List<string> ();
		foreach (string item in cardIdList) {
			tempdata.listIdPlayerMemberCard.Add (item);
		}

		Bank.ConnectAPI.RequestAPIAction<DataActionSellMember> ("test_player_member_cards/API_Action_Sell_Member", "p1", tempdata, HandleSell, HandleFail<DataActionSellMember>);
	}

	/// <summary>
	/// ClosePopup(true) reports a completed sale and ClosePopup(false) reports no change, so the caller
	/// knows whether to refresh.
	/// </summary>
	void HandleSell(bool _success){		
		AssetLoading.CloseLoading ();
		if (_success) {			
			ClosePopup (true);
		} else{			
			ClosePopup (false);
		}
	}

	public void OnClickCancel () {
		SoundControlScript.PlaySound ("pressbtn", false);
		ClosePopup (false);
	}

	public void HandleFail (string error) {
		print (error);
	}
}
