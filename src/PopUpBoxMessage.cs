/*
 * Shows one inbox message read from "MessageBox", with its reward items and their thumbnails.
 * Collecting an unread message calls the view-message API. Returned rewards are stored under
 * "rewardItemList", and the popup closes with true, or with false when nothing was returned. Read
 * messages just close with false.
 */
using static DataAPI;
using DataStruct;
using DataItemReward = DataStruct.DataItemReward;
using System.Collections.Generic;
using UnityEngine;

public class PopUpBoxMessage : PageBase
{
	private UIPopupBoxMessage uiPopUpBox;
    public UIPopupBoxMessage.Data dataUi;
	public DataPlayerMessage dataMessages;
	public List<DataItemReward> listsItemReward;

	public override void Init()
	{
		base.Init();
		uiPopUpBox = uiBase.GetComponent<UIPopupBoxMessage>();
		dataMessages = Bank.ClientData.GetData<DataPlayerMessage>("MessageBox", new DataPlayerMessage(),true);
		LoadDataUi();
	}

	private void LoadDataUi()
	{
		dataUi = new UIPopupBoxMessage.Data();

		// Each reward becomes an item entry with id and amount. Its thumbnail loads in the
		// background.
		for (int i = 0; i < dataMessages.dataMessage.listItemReward.Count; i++)
		{
			var _dataItem = new ItemPrefab.Data()
			{
				id = dataMessages.dataMessage.listItemReward[i].idRewardItem,
				amount = dataMessages.dataMessage.listItemReward[i].amount,
			};
			Bank.ConnectTexture2D.LoadTexture2D("thumbnailItem", dataMessages.dataMessage.listItemReward[i].dataItem.loadNameThumbnail, _dataItem.itemTexture.HandleTexture2D, HandleFail);
			dataUi.listDataItem.Add(_dataItem);
		}

		dataUi.subjectInbox = dataMessages.dataMessage.nameMessage.Get;
		dataUi.messageDetail = dataMessages.dataMessage.contentMessage.Get;
		dataUi.dateTime = dataMessages.dataMessage.dateMessage;
		dataUi.isGiftItem = false;
		// Rewards are shown as a gift only when the message is unread and has at least one reward
		// item.
		if (!dataMessages.isRead && dataMessages.dataMessage.listItemReward.Count > 0)
		{
			dataUi.isGiftItem = true;
		}

		uiPopUpBox.Init(dataUi);
		OpenPage();
	}

	public void OnClickCollect()
	{
		DR_ActionViewMessage _param = new DR_ActionViewMessage();
		_param.idPlayerMessage = dataMessages.idPlayerMessage;
		SoundControlScript.PlaySound("pressbtn");
		// Only unread messages call the server. Read ones close directly with false.
		if (!dataMessages.isRead)
		{
			AssetLoading.LoadingDefault("Receive item reward...");
			Bank.ConnectAPI.RequestAPIParamPlayer<DataListItemReward, DR_ActionViewMessage>("test_player_messages/API_Player_Action_View_Message", "p1", _param, HandleViewAction, HandleFail<DataListItemReward>);
		}
		else
		{
			ClosePopup(false, 0.4f);
		}
	}

	private void HandleViewAction(DataListItemReward _data)
	{
		AssetLoading.CloseLoading();
		listsItemReward = _data.listData;
		// An empty reward list closes with false, so no reward list is passed on.
		if (listsItemReward.Count > 0)
		{

			Bank.ClientData.SetData<List<DataItemReward>>("rewardItemList", listsItemReward);
			ClosePopup(true, 0.4f);
		}
		else
		{
			ClosePopup(false, 0.4f);
		}
		return;


	}

	private void HandleFail(string _error)
	{
		Debug.Log("Error :" + _error);
	}

}
