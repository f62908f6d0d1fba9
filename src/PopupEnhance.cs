/*
 * Previews enhancing one member card by consuming another and applies the result locally. Init
 * reads both cards from client data and requests player data. When that data arrives,
 * OnLoadEnhancement computes the skill level, coin price and success rate, builds card models for
 * both cards and opens the page.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopupEnhance : PageBase
{
	private UIPopupEnchance uiPopupEnchance;
	public UIPopupEnchance.Data dataUI;
	public UIPopupEnchance.DataUiCard dataUiCard;

	private DataAPI.PlayerDataPlayer playerData;

	private DataStruct.DataPlayerMemberCard card1, card2;

	public override void Init()
	{
		base.Init();

		uiPopupEnchance = uiBase.GetComponent<UIPopupEnchance>();

		dataUI = new UIPopupEnchance.Data();
		dataUiCard = new UIPopupEnchance.DataUiCard();
		playerData = new DataAPI.PlayerDataPlayer();

		card1 = Bank.ClientData.GetData<DataStruct.DataPlayerMemberCard>("Enhance1", new DataStruct.DataPlayerMemberCard(), true);
		card2 = Bank.ClientData.GetData<DataStruct.DataPlayerMemberCard>("Enhance2", new DataStruct.DataPlayerMemberCard(), true);

		// API
		Bank.ConnectAPI.RequestAPIPlayer<DataAPI.PlayerDataPlayer>("test_players/API_Player_Data_Player", "p1", HandleLoadPlayerData, HandleFail);
	}

	#region DataFromAPI
	private void HandleLoadPlayerData(DataAPI.PlayerDataPlayer _playerData)
	{
		playerData = _playerData;
		OnLoadEnhancement();
	}
	#endregion

	#region Layout

	private void OnLoadEnhancement()
	{
		int currentSkillLvl = card1.GetLevelSkill;
		// The preview always adds exactly one skill level.
		int skillLvlBonus = 1;
		int newSkillLvl = currentSkillLvl + skillLvlBonus;

		// The price grows with the card's next enhance step and its rarity: enhance 1 and rarity
		// index 2 give (1+1)*(2+1) = 6 times coinEnhance.
		int enhancePriceCoin = (card1.enhance + 1) * (card1.dataMemberCard.dataCardRarity.indexRarity + 1) * constantValue.coinEnhance;

		int currentCoin = playerData.data.coin;
		// Not clamped, so this goes negative when the price exceeds the player's coins.
		int leftCoin = playerData.data.coin - enhancePriceCoin;

		dataUI.CurrentSkillLevel = currentSkillLvl;
		dataUI.EnchanceSkillLevel = newSkillLvl;
		dataUI.EnchancePrice = enhancePriceCoin;
		dataUI.CurrentMoney = currentCoin;
		dataUI.LeftMoney = leftCoin;

		// The rate is 2^(card2.enhance − card1.enhance) as a percentage: card1 at 2 and card2 at 1
		// give 50, while card2 equal or higher gives 100 or more, clamped to 100.
		int rate = Mathf.RoundToInt(Mathf.Pow(2, card2.enhance) / Mathf.Pow(2, card1.enhance) * 100);
		dataUI.ConfirmRate = Mathf.Clamp(rate, 0, 100);

		uiPopupEnchance.datauicard.ListDataUiCardMember = new List<UICardMember.Data>();

		UICardMember.Data DataCard1 = new UICardMember.Data()
		{
			IdCard = card1.idPlayerMemberCard,
			LevelCard = card1.level,
			RareRityCard = card1.dataMemberCard.GetIndexRarity,
			EnchanceCard = card1.enhance,
			StarCard = card1.star,
			ColorCard = card1.dataMemberCard.indexTypeColor,
			isLock = card1.isLock,
			isTeam = card1.isTeam,
		};
		Bank.ConnectTexture2D.LoadTexture2D("thumbnailCardMember", card1.dataMemberCard.loadNameThumbnail, DataCard1.ImgCharCard.HandleTexture2D, HandleFail);
		dataUiCard.ListDataUiCardMember.Add(DataCard1);

		UICardMember.Data DataCard2 = new UICardMember.Data()
		{
			IdCard = card2.idPlayerMemberCard,
			LevelCard = card2.level,
			RareRityCard = card2.dataMemberCard.GetIndexRarity,
			EnchanceCard = card2.enhance,
			StarCard = card2.star,
			ColorCard = card2.dataMemberCard.indexTypeColor,
			isLock = card2.isLock,
			isTeam = card2.isTeam,
		};
		Bank.ConnectTexture2D.LoadTexture2D("thumbnailCardMember", card2.dataMemberCard.loadNameThumbnail, DataCard2.ImgCharCard.HandleTexture2D, HandleFail);
		dataUiCard.ListDataUiCardMember.Add(DataCard2);

		uiPopupEnchance._Init(dataUI, dataUiCard);

		OpenPage();
	}
	#endregion
	#region Buttons
	public void OnClickConfirm()
	{
        SoundControlScript.PlaySound("pressbtn");
        // Only the in-memory card1 is incremented and the popup closes as confirmed; no request is
        // sent here.
        card1.enhance++;
		ClosePopup(true, 0.4f);
	}

	public void OnClickCancel()
	{
        SoundControlScript.PlaySound("pressbtn");
        ClosePopup(false, 0.4f);
	}

	public void HandleFail(string error)
	{
		print(error);
	}
	#endregion
}
