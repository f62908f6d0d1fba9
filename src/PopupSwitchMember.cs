/*
 * Compares a card already in a team (chooseCard) with the card picked to replace it
 * (playerMemberCardSelected). Both are read from Bank.ClientData and shown side by side by power,
 * mental, passive skill and color. Confirm sends a team-switch action naming both player card ids
 * and the "teamId" stored in client data, then closes with the action's result.
 */
using UnityEngine;
using DataStruct;
using static DataAPI;

public class PopupSwitchMember : PageBase {

	private UIPopUpSwitchMember uiPopUpSwitchMember;
	public UIPopUpSwitchMember.Data dataUI;
	private DataPlayerMemberCard chooseCard;
	private DataPlayerMemberCard playerMemberCardSelected;

	public override void Init () {
		base.Init ();

		uiPopUpSwitchMember = uiBase.GetComponent<UIPopUpSwitchMember> ();
		dataUI = new UIPopUpSwitchMember.Data ();
		// If either key is missing, a blank card is used in its place.
		chooseCard = Bank.ClientData.GetData<DataPlayerMemberCard> ("chooseCard", new DataPlayerMemberCard (), true);
		playerMemberCardSelected = Bank.ClientData.GetData<DataPlayerMemberCard> ("playerMemberCardSelected", new DataPlayerMemberCard (), true);

		OnLoadSetCardData ();
	}

	void OnLoadSetCardData () {
		string tmpBeforeDetail;
		string tmpSwitchDetail;

		// The skill point is appended only when positive, formatted "#,0.##"; for example, 1234.5
		// becomes "1,234.5" and 12 becomes "12".
		if (chooseCard.GetStatPassiveSkill.pointSkill <= 0) {
			tmpBeforeDetail = chooseCard.dataMemberCard.dataPassiveSkill.detailSkill.Get;
		} else {
			tmpBeforeDetail = chooseCard.dataMemberCard.dataPassiveSkill.detailSkill.Get + " " + chooseCard.GetStatPassiveSkill.pointSkill.ToString ("#,0.##");
		}
		if (playerMemberCardSelected.GetStatPassiveSkill.pointSkill <= 0) {
			tmpSwitchDetail = playerMemberCardSelected.dataMemberCard.dataPassiveSkill.detailSkill.Get;
		} else {
			tmpSwitchDetail = playerMemberCardSelected.dataMemberCard.dataPassiveSkill.detailSkill.Get + " " + playerMemberCardSelected.GetStatPassiveSkill.pointSkill.ToString ("#,0.##");
		}
		dataUI = new UIPopUpSwitchMember.Data () {
			_beforePointPower = chooseCard.GetPowerCardPlayer,
			_beforePoinMental = chooseCard.GetHpCardPlayer,
			_beforePassiveSkill = chooseCard.dataMemberCard.dataPassiveSkill.namePassive.Get,
			_beforeDetail =  tmpBeforeDetail,
			_switchPointPower = playerMemberCardSelected.GetPowerCardPlayer,
			_switchPoinMental = playerMemberCardSelected.GetHpCardPlayer,
			_switchPassiveSkill = playerMemberCardSelected.dataMemberCard.dataPassiveSkill.namePassive.Get,
			_switchDetail = tmpSwitchDetail,
			typeBeforeRGB = chooseCard.dataMemberCard.indexTypeColor,
			typeSwitchRGB = playerMemberCardSelected.dataMemberCard.indexTypeColor,
			dataCardSelect = new UICardMember.Data () {
				IdCard = chooseCard.dataMemberCard.idMemberCard,
				LevelCard = chooseCard.level,
				RareRityCard = chooseCard.dataMemberCard.GetIndexRarity,
				EnchanceCard = chooseCard.enhance,
				StarCard = chooseCard.star,
				ColorCard = chooseCard.dataMemberCard.indexTypeColor,
				isLock = chooseCard.isLock,
				isTeam = chooseCard.isTeam
			},
			datacardSwitch = new UICardMember.Data () {
				IdCard = playerMemberCardSelected.dataMemberCard.idMemberCard,
				LevelCard = playerMemberCardSelected.level,
				RareRityCard = playerMemberCardSelected.dataMemberCard.GetIndexRarity,
				EnchanceCard = playerMemberCardSelected.enhance,
				StarCard = playerMemberCardSelected.star,
				ColorCard = playerMemberCardSelected.dataMemberCard.indexTypeColor,
				isLock = playerMemberCardSelected.isLock,
				isTeam = playerMemberCardSelected.isTeam
			}
		};

		// Loaded after dataUI is built so the callbacks write into the card data the UI receives.
		Bank.ConnectTexture2D.LoadTexture2D ("thumbnailCardMember", chooseCard.dataMemberCard.loadNameThumbnail, dataUI.dataCardSelect.ImgCharCard.HandleTexture2D, HandleFail);
		Bank.ConnectTexture2D.LoadTexture2D ("thumbnailCardMember", playerMemberCardSelected.dataMemberCard.loadNameThumbnail, dataUI.datacardSwitch.ImgCharCard.HandleTexture2D, HandleFail);

		uiPopUpSwitchMember.Init (dataUI);
		OpenPage ();
	}

	public void OnClickConfirm (string a) {
		AssetLoading.LoadingDefault ("Switching member...");
		SoundControlScript.PlaySound ("pressbtn", false);
	
		// idMemberInStore is the incoming candidate and idMemberInTeam the card being replaced;
		// the team id is empty if none is stored.
		DataActionSwitchMemberTeam action = new DataActionSwitchMemberTeam {
			idMemberInStore = playerMemberCardSelected.idPlayerMemberCard,
			idMemberInTeam = chooseCard.idPlayerMemberCard,
			idTeamSwitch = Bank.ClientData.GetData<string> ("teamId", "")
		};
		Bank.ConnectAPI.RequestAPIAction<DataActionSwitchMemberTeam> ("test_player_teams/API_Action_Switch_Member_Team", "p1", action, HandleMember, HandleFail<DataActionSwitchMemberTeam>);
	}

	void HandleMember (bool _success) {
		if (_success) {
			ClosePopup (true);
		} else {
			ClosePopup (false);
		}
	}

	public void OnClickCancel (string a) {
		SoundControlScript.PlaySound ("pressbtn", false);
		ClosePopup (false);
	}

	public void HandleFail (string error) {
		print (error);
	}
}
