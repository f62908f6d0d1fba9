/*
 * Lets a player pick a starting member card. The card list is loaded once, sorted by name, and
 * shown with the first card preselected and its details displayed. Selecting a card updates
 * idSelect and the detail panel, while confirming stores the card and character info before a
 * confirmation popup and a tutorial check lead to the lobby.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static DataAPI;

public class PageSelectStartMember : PageBase
{
	UIPageSelectStartMember uiSelectStartMember;
	public UIPageSelectStartMember.Data dataUi;

	string idSelect = "";

	public List<DataStruct.DataMemberCard> listCard;

	public override void Init()
	{
		base.Init();
		uiSelectStartMember = this.uiBase.GetComponent<UIPageSelectStartMember>();
		Bank.ConnectAPI.RequestAPI<DataAPI.DataListStartMemberCard>("test_member_cards/API_DataList_Start_MemberCard",HandleLoadDataCard,HandleFail<DataAPI.DataListStartMemberCard>);
	}

	void HandleLoadDataCard(DataAPI.DataListStartMemberCard _data)
	{
		listCard = _data.listData;
		// string.CompareTo is culture-sensitive, so the order follows the current culture's rules
		// rather than raw character codes.
		listCard.Sort(SortByName);
		LoaddataUi();
	}

	void LoaddataUi()
	{
		dataUi = new UIPageSelectStartMember.Data();
		for (int i = 0; i < listCard.Count; i++)
		{
			UI_CardFull.Data data = new UI_CardFull.Data();
			data.IdCard = listCard[i].idMemberCard;
			data.NameCard = listCard[i].GetNameCard;
			data.AlbumNameCard = listCard[i].GetNameCostume;
			data.RareRityCard = listCard[i].GetIndexRarity;
			// Every starting card is shown unlocked and with three stars.
			data.StarCard = 3;
			data.ColorCard = listCard[i].indexTypeColor;
			data.isLock = false;
			Bank.ConnectTexture2D.LoadTexture2D("thumbnailCardMember",listCard[i].loadNameThumbnail,data.ImgCharCard.HandleTexture2D,HandleFail);

			dataUi.dataSelectStartMember.listDataCard.Add(data);
		}

		// Preselects the first card after sorting; this indexing requires the list to hold at
		// least one card.
		dataUi.dataSetDetail.DetailMember = listCard[0].dataCharacter.dialogIdentity.Get;
		dataUi.dataSetDetail.NameMember = listCard[0].GetNameCard;
		idSelect = listCard[0].idMemberCard;
		uiSelectStartMember.Init(dataUi.dataSelectStartMember);
		uiSelectStartMember.InitSetDetail(dataUi.dataSetDetail);
		OpenPage();
	}

	public void HandleOnSelectCard(string _id)
	{
		SoundControlScript.PlaySound("selectstartmember");
		// An id not in the list leaves idSelect and the detail panel unchanged.
		foreach (DataStruct.DataMemberCard card in listCard)
		{
			if (card.idMemberCard == _id)
			{
				idSelect = _id;
				dataUi.dataSetDetail.DetailMember = card.dataCharacter.dialogIdentity.Get;
				dataUi.dataSetDetail.NameMember = card.GetNameCard;
				uiSelectStartMember.InitSetDetail(dataUi.dataSetDetail);
				break;
			}
		}
	}

	public void HandleOnClickConfirm()
	{
		SoundControlScript.PlaySound("pressbtn");
		// Only the card matching idSelect is stored, and the confirm popup opens only if that card
		// is found.
		foreach (DataStruct.DataMemberCard card in listCard)
		{
			if (card.idMemberCard == idSelect)
			{
				Bank.ClientData.SetData<DataStruct.DataMemberCard> ("SelectCard", card, true);
				MemoryData.SaveData("nameCharacterSelect", card.dataCharacter.nameCharacter);
				MemoryData.SaveData("imageCharacterSelect", card.dataCharacter.loadNameImage);
				CallPopupPage(OrderPages.EPage.PopUpConfirmSelectMember, HandleClosePopUp);
				break;
			}
		}
	}

	void HandleClosePopUp(bool _isConfirm)
	{
		if (_isConfirm)
		{
			// Cancelling leaves the player on this page; confirming runs the "t0" tutorial check,
			// whose callback HandleTutorial leaves for the lobby.
			TutorialScript.CheckTutorial("t0", this, HandleTutorial);
		}
	}

	void HandleTutorial()
	{
		ClosePage(OrderPages.EPage.PageLobby, OrderPages.EScene.Main, 0.4f, false);
		SoundControlScript.StopSoundMusic();
	}

	public int SortByName(DataStruct.DataMemberCard card1, DataStruct.DataMemberCard card2)
	{
		return card1.GetNameCard.CompareTo(card2.GetNameCard);
	}

	void HandleFail(string _error)
	{
		Debug.Log("Error : " + _error);
	}
}
