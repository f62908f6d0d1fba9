/*
 * Lets the player browse and edit their dance teams. RefreshAPI fetches every team, and SelectTeam
 * picks the one at indexTeamSelect. A chain of requests then runs one at a time: the first card's
 * center skill, then each card's passive skill, stepping through the cards with
 * indexCountMemberInTeam. SetUI builds the team box, starts thumbnail loads, closes the loading
 * indicator opened by LoadSkill and opens the page. Handlers for switching teams, swapping
 * members, renaming, clearing and auto-building either rerun this chain on the current team or
 * refetch the whole list after the server confirms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PageTeamSetting : PageBase
{
	UIPageEditTeam uiPageEditTeam;
	private UIBoxTeam.Data dataUI;

	/// <summary>
	/// Shown when Clear is pressed on the team at index 0; its Get value becomes the message box
	/// text.
	/// </summary>
	DataStruct.DataLanguage langClearTeam = new DataStruct.DataLanguage() 
	{ 
		en = "You can't clear the main team.", 
		th = "คุณไม่สามารถเคลียร์ทีมหลักได้"
	};

	public DataAPI.PlayerDataListTeam playerDataListTeam;
	DataStruct.DataPlayerTeam dataPlayerTeam;

	/// <summary>
	/// Zero-based position in playerDataListTeam.listData; the UI shows it plus one.
	/// </summary>
	int indexTeamSelect = 0;
	/// <summary>
	/// Set by OnClickCard; HandleClosePopupSelectMember branches on whether it is empty.
	/// </summary>
	string cardIdSelected = "";
	/// <summary>
	/// Cursor for the passive skill chain; HandleDataPassiveSkill writes into the card at this
	/// index, so it must not change while a request is pending.
	/// </summary>
	int indexCountMemberInTeam = 0;

	public override void Init()
	{
		base.Init();

		uiPageEditTeam = uiBase.GetComponent<UIPageEditTeam>();
		dataUI = new UIBoxTeam.Data();

		playerDataListTeam = new DataAPI.PlayerDataListTeam();
		indexTeamSelect = 0;
		cardIdSelected = "";
    	RefreshAPI();
    }

	#region API

    private void RefreshAPI()
    {
		//Load Loading
		AssetLoading.LoadingDefault("Load data team...");
		//Receiv
		Bank.ConnectAPI.RequestAPIPlayer<DataAPI.PlayerDataListTeam>("test_player_teams/API_Player_DataList_Team", "p1", HandlePlayerDataListTeam, HandleFail);
    }

	private void HandlePlayerDataListTeam(DataAPI.PlayerDataListTeam _dataList)
    {
		//logic
		playerDataListTeam = _dataList;
		// Keeps the previously selected team index after a refresh, so edits do not jump back to
		// the first team.
		SelectTeam(indexTeamSelect);
    }

	private void SelectTeam(int _indexSelect)
    {
        indexTeamSelect = _indexSelect;
		// With no teams, dataPlayerTeam keeps whatever it held before, and LoadSkill still reads
		// it.
		if(playerDataListTeam.listData.Count > 0)
		{
			dataPlayerTeam = playerDataListTeam.listData[indexTeamSelect];
		}

        LoadSkill();
    }

    private void SetUI()
    {
		// The two branches differ only in how the power value is computed and in the center skill
		// text, which only a team with cards gets.
		if(dataPlayerTeam.listPlayerMemberCard.Count > 0)
		{
			//check center logic
			int rPoint = dataPlayerTeam.GetRedPointTeam + dataPlayerTeam.GetBluePointTeam + dataPlayerTeam.GetGreenPointTeam;
			dataUI = new UIBoxTeam.Data()
			{
				_RPoint = rPoint,
				_CurrentTeam = indexTeamSelect + 1,
				_maxTeam = playerDataListTeam.listData.Count,
				_Mental = dataPlayerTeam.GetHpPointTeam,
				_strTeamName = dataPlayerTeam.nameTeam
			};

			//cal center skill
			float centerSkill = dataPlayerTeam.listPlayerMemberCard[0].GetStatCenterSkill.pointSkill;
			dataUI._strCenterSkill = dataPlayerTeam.listPlayerMemberCard[0].dataMemberCard.dataCenterSkill.detailSkill.Get;
			if(centerSkill > 0)
			{
					// The point value is appended only when above zero and is formatted "#,0.##",
					// so 1234.5 shows as "1,234.5" and 12 shows as "12".
					dataUI._strCenterSkill += " " + dataPlayerTeam.listPlayerMemberCard[0].GetStatCenterSkill.pointSkill.ToString("#,0.##");
			}

			//set card
			dataUI.listCards = new List<UICardMember.Data>();
			foreach (DataStruct.DataPlayerMemberCard card in dataPlayerTeam.listPlayerMemberCard)
			{
				UICardMember.Data cardMember = new UICardMember.Data()
				{
					IdCard = card.idPlayerMemberCard,
					ColorCard = card.dataMemberCard.indexTypeColor,
					indexPassive = card.dataMemberCard.dataPassiveSkill.indexPassive,
					EnchanceCard = card.enhance,
					isLock = card.isLock,
					isTeam = card.isTeam,
					LevelCard = card.level,
					RareRityCard = card.dataMemberCard.GetIndexRarity, //0-2
					StarCard = card.star,
				};
				// Thumbnails load asynchronously into each card's image after the box is built;
				// failures are only printed.
				Bank.ConnectTexture2D.LoadTexture2D("thumbnailCardMember", card.dataMemberCard.loadNameThumbnail, cardMember.ImgCharCard.HandleTexture2D, HandleLoadImageFail);

				dataUI.listCards.Add(cardMember);
			}
		}
		else
		{
			//no card
			int rPoint = dataPlayerTeam.GetPowerTeam(0, 0, 0);
			dataUI = new UIBoxTeam.Data()
			{
				_RPoint = rPoint,
				_CurrentTeam = indexTeamSelect + 1,
				_maxTeam = playerDataListTeam.listData.Count,
				_Mental = dataPlayerTeam.GetHpPointTeam,
				_strTeamName = dataPlayerTeam.nameTeam
			};

			//set card
			dataUI.listCards = new List<UICardMember.Data>();
			foreach (DataStruct.DataPlayerMemberCard card in dataPlayerTeam.listPlayerMemberCard)
			{
				UICardMember.Data cardMember = new UICardMember.Data()
				{
					IdCard = card.idPlayerMemberCard,
					ColorCard = card.dataMemberCard.indexTypeColor,
					indexPassive = card.dataMemberCard.dataPassiveSkill.indexPassive,
					EnchanceCard = card.enhance,
					isLock = card.isLock,
					isTeam = card.isTeam,
					LevelCard = card.level,
					RareRityCard = card.dataMemberCard.GetIndexRarity, //0-2
					StarCard = card.star,
				};
				Bank.ConnectTexture2D.LoadTexture2D("thumbnailCardMember", card.dataMemberCard.loadNameThumbnail, cardMember.ImgCharCard.HandleTexture2D, HandleLoadImageFail);

				dataUI.listCards.Add(cardMember);
			}
		}

		
        uiPageEditTeam.Init(dataUI);
		// Closes the loading indicator that LoadSkill opened, which ends the whole skill loading
		// chain.
		AssetLoading.CloseLoading();

		OpenPage();
    }

	#region Skill

	//skill card main
	private void LoadSkill()
	{
		// Every path from here ends in SetUI, which closes this indicator.
		AssetLoading.LoadingDefault("Load data skill...");

        //check skill center have
		if(dataPlayerTeam.listPlayerMemberCard.Count > 0)
		{
			string _idCenterSkill = dataPlayerTeam.listPlayerMemberCard[0].dataMemberCard.idCenterSkill;
			//check data center skill
			if(!string.IsNullOrEmpty(_idCenterSkill))
			{
				// The center skill must load first; HandleDataCenterSkill then starts the passive
				// skill chain.
				LoadDataCenterSkill(_idCenterSkill);
			}
			else
			{
				//load passive skill
				LoadPassiveSkillTeam();
			}
		}
		else
		{
			// An empty team needs no skill data, so the page is built at once.
			SetUI();
		}

	}

	private void LoadDataCenterSkill(string _id)
	{
		DataAPI.DR_DataCenterSkill dataDR = new DataAPI.DR_DataCenterSkill();
        dataDR.idCenterSkill = _id;
        Bank.ConnectAPI.RequestAPIParam<DataAPI.DataCenterSkill, DataAPI.DR_DataCenterSkill>("test_center_skills/API_Data_CenterSkill", dataDR, HandleDataCenterSkill, HandleFail);
	}

	private void HandleDataCenterSkill(DataAPI.DataCenterSkill _data)
	{
		// Stored on the first card's data, which SetUI later reads for the center skill text.
		dataPlayerTeam.listPlayerMemberCard[0].dataMemberCard.dataCenterSkill = _data.data;
		LoadPassiveSkillTeam();
	}
	
	//skill passive team
	private void LoadPassiveSkillTeam()
	{
		// Restart from the first card each time a team is loaded.
		indexCountMemberInTeam = 0; //set start index in team
		CheckLoadPassiveSkill();
	}

	private void CheckLoadPassiveSkill()
	{
		//load skill list
		if(indexCountMemberInTeam >= dataPlayerTeam.listPlayerMemberCard.Count)
		{
			// Reached once every card is handled. For example, three cards with passive ids "a",
			// "" and "b": request a, skip index 1, request b, then the index reaches 3 and SetUI
			// runs.
			SetUI();
			return;
		}

		string _idSkill = dataPlayerTeam.listPlayerMemberCard[indexCountMemberInTeam].dataMemberCard.idPassiveSkill;
		if(!string.IsNullOrEmpty(_idSkill))
		{
			LoadDataPassiveSkill(_idSkill);
		}
		else
		{
			// Cards without a passive id are skipped straight away by recursion, with no request.
			indexCountMemberInTeam++;
			CheckLoadPassiveSkill();
		}
	}


	private void LoadDataPassiveSkill(string _id)
	{
		DataAPI.DR_DataPassiveSkill dataDR = new DataAPI.DR_DataPassiveSkill();
        dataDR.idPassiveSkill = _id;
        Bank.ConnectAPI.RequestAPIParam<DataAPI.DataPassiveSkill, DataAPI.DR_DataPassiveSkill>("test_passive_skills/API_Data_PassiveSkill", dataDR, HandleDataPassiveSkill, HandleFail);
	}

	private void HandleDataPassiveSkill(DataAPI.DataPassiveSkill _data)
	{
		dataPlayerTeam.listPlayerMemberCard[indexCountMemberInTeam].dataMemberCard.dataPassiveSkill = _data.data;
		indexCountMemberInTeam++;
		CheckLoadPassiveSkill();
	}

    #endregion
	#endregion

	#region Event

	public void OnClickCard(string cardId) 
	{ 
		SoundControlScript.PlaySound("clickcard");
        cardIdSelected = cardId;
        // Stores the team, the clicked card, the page type and the team id for the member
        // selection popup to read.
        Bank.ClientData.SetData<DataStruct.DataPlayerTeam>("chooseTeam", dataPlayerTeam);
		// Cleared first so a card from an earlier click is not left behind if no card id matches.
		Bank.ClientData.ClearData("chooseCard");
		foreach (DataStruct.DataPlayerMemberCard card in dataPlayerTeam.listPlayerMemberCard)
		{
			if(card.idPlayerMemberCard == cardId)
			{
				Bank.ClientData.SetData<DataStruct.DataPlayerMemberCard>("chooseCard", card); //data for disable box memberStore
				break;
			}
		}
		Bank.ClientData.SetData<string>("pageType", "dance"); //for check box memberstore
		Bank.ClientData.SetData<string>("teamId", dataPlayerTeam.idPlayerTeam); //for box memberstore disable team
        CallPopupPage(OrderPages.EPage.PopUpSelectMember, HandleClosePopupSelectMember, false);
    }

	public void HandleClosePopupSelectMember(bool confirm)
	{
		if (!confirm) return;

		// With no card selected, the picked store member is sent straight to the server with an
		// empty team slot id. Otherwise the switch confirmation popup handles the swap. Both paths
		// end in HandleClosePopupSwitchMemberConfirm.
		if (cardIdSelected == "")
        {
			//Load Loading
			AssetLoading.LoadingDefault("Switching member...");
			//Send
			DataAPI.DataActionSwitchMemberTeam dataSwitchMember = new DataAPI.DataActionSwitchMemberTeam();
			dataSwitchMember.idMemberInStore = Bank.ClientData.GetData<DataStruct.DataPlayerMemberCard>("playerMemberCardSelected", new DataStruct.DataPlayerMemberCard()).idPlayerMemberCard;
			dataSwitchMember.idMemberInTeam = "";
			dataSwitchMember.idTeamSwitch = Bank.ClientData.GetData<string>("teamId", "");
			//Receiv
			Bank.ConnectAPI.RequestAPIAction<DataAPI.DataActionSwitchMemberTeam>("test_player_teams/API_Action_Switch_Member_Team", "p1", dataSwitchMember, HandleClosePopupSwitchMemberConfirm, HandleFail);
        }
        else
        {
	        CallPopupPage(OrderPages.EPage.PopupSwitchMember, HandleClosePopupSwitchMemberConfirm, false);
        }
	}

	public void HandleClosePopupSwitchMemberConfirm(bool confirm)
	{
		//close loading
		AssetLoading.CloseLoading();

		// Drops the team stored by OnClickCard. A confirmed switch refetches all teams; otherwise
		// only the current team's skills and UI are reloaded.
		Bank.ClientData.ClearData("chooseTeam");
		if (confirm)
		{
			RefreshAPI();
		}
        else
        {
            SelectTeam(indexTeamSelect);
        }
	}

	public void OnClickRightTeam()
    {
		SoundControlScript.PlaySound("nextteam");
        // Pending thumbnail loads for the old team are cancelled before the new team's cards
        // request theirs.
        Bank.ConnectTexture2D.CancelAssetRequest();

        // Wraps around: with three teams, Right from index 2 goes to 0, and Left from 0 goes to 2.
        if ((indexTeamSelect + 1) >= playerDataListTeam.listData.Count)
        {
            indexTeamSelect = 0;
        }
        else
        {
			indexTeamSelect += 1;
        }
        SelectTeam(indexTeamSelect);
	}

	public void OnClickLeftTeam()
	{
		SoundControlScript.PlaySound("nextteam");
        Bank.ConnectTexture2D.CancelAssetRequest();

        if ((indexTeamSelect - 1) < 0)
        {
            indexTeamSelect = playerDataListTeam.listData.Count - 1;
        }
        else
        {
            indexTeamSelect -= 1;
        }
        SelectTeam(indexTeamSelect);
	}

    public void OnClickEdit()
    {
		SoundControlScript.PlaySound("pressbtn");
        Bank.ClientData.SetData<string>("teamId", dataPlayerTeam.idPlayerTeam);
        Bank.ClientData.SetData<string>("teamName", dataPlayerTeam.nameTeam);
        CallPopupPage(OrderPages.EPage.PopUpEditTeamName, HandleClosePopupEditTeamName, false);
    }

	public void HandleClosePopupEditTeamName(bool confirm)
	{
		if (confirm)
		{
			RefreshAPI();
		}
		else
		{
			SelectTeam(indexTeamSelect);
		}
    }

	public void OnClickClear()
	{
		SoundControlScript.PlaySound("pressbtn");
		// The team at index 0 is the main team and cannot be cleared, so a message box of type 1
		// is shown instead.
		if(indexTeamSelect == 0)
		{
			Bank.ClientData.SetData<string>("strMessage", langClearTeam.Get);
			Bank.ClientData.SetData<int>("indexTypeMessage", 1);
			CallPopupPage(OrderPages.EPage.PopupMessageBox);
			return;
		}
		// An empty team sends no clear request and shows nothing.
		if(dataPlayerTeam.listPlayerMemberCard.Count > 0)
		{
			//load loading 
			AssetLoading.LoadingDefault("Clear team...");
			//send
			DataAPI.DataActionClearMemberTeam dataActionClearMemberTeam = new DataAPI.DataActionClearMemberTeam();
        	dataActionClearMemberTeam.idTeamClear = dataPlayerTeam.idPlayerTeam;
			//receive
        	Bank.ConnectAPI.RequestAPIAction<DataAPI.DataActionClearMemberTeam>("test_player_teams/API_Action_Clear_Member_Team", "p1", dataActionClearMemberTeam, HandleUpdateMember, HandleFail);
		}
	}

	private void HandleUpdateMember(bool confirm)
	{
		//close loading
		AssetLoading.CloseLoading();

		if (confirm)
		{
			RefreshAPI();
		}
	}

	public void OnClickAutoEdit()
	{
		//load loading 
		AssetLoading.LoadingDefault("Auto edit...");
		//send
		SoundControlScript.PlaySound("pressbtn");
		DataAPI.DataActionAutoTeam dataActionAutoTeam = new DataAPI.DataActionAutoTeam();
		// Reads the id from the list at the current index rather than from dataPlayerTeam.
		dataActionAutoTeam.idPlayerTeam = playerDataListTeam.listData[indexTeamSelect].idPlayerTeam;
		//receive
		Bank.ConnectAPI.RequestAPIAction<DataAPI.DataActionAutoTeam>("test_player_teams/API_Action_Auto_Team", "p1", dataActionAutoTeam, HandleAutoTeam, HandleFail);
	}

	private void HandleAutoTeam(bool _isSuccess)
	{
		AssetLoading.CloseLoading();
		// A failed auto edit leaves the page as it is; only success refetches the teams.
		if (_isSuccess)
		{
			RefreshAPI();
		}
	}
	#endregion

	void HandleLoadImageFail(string _fail)
    {
		print("HandleLoadImageFail" + _fail);
	} 

	public void HandleFail(string error)
    {
		Debug.Log(error);
    }
}
