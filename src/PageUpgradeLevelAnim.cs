/*
 * Shows the level-up result for the card stored under "cardCurrentEXP". It builds the card's
 * display data, loads its thumbnail, opens, and on confirm closes back to PageUpgradeLevel.
 */
using static DataAPI;
using DataStruct;
using UnityEngine;

public class PageUpgradeLevelAnim : PageBase
{
	private UIPopUpUpgradeAnim uiPageUpgradeAnim;
	private UIPopUpUpgradeAnim.Data dataUI;
	private DataPlayerMemberCard dataPlayerMemberCard;

	public override void Init()
	{
		base.Init();
		uiPageUpgradeAnim = uiBase.GetComponent<UIPopUpUpgradeAnim>();
		dataUI = new UIPopUpUpgradeAnim.Data();

		dataPlayerMemberCard = Bank.ClientData.GetData<DataPlayerMemberCard>("cardCurrentEXP", new DataPlayerMemberCard());

		OnLoadUI();
	}

	private void OnLoadUI()
	{
		// Falls back to the card's current level when "newLevel" is not set.
		dataUI.NewLevel = Bank.ClientData.GetData<int>("newLevel", dataPlayerMemberCard.level);
		dataUI.dataCardMember = new UICardMember.Data()
		{
			IdCard = dataPlayerMemberCard.idPlayerMemberCard,
			LevelCard = dataPlayerMemberCard.level,
			RareRityCard = dataPlayerMemberCard.dataMemberCard.GetIndexRarity,
			EnchanceCard = dataPlayerMemberCard.enhance,
			StarCard = dataPlayerMemberCard.star,
			ColorCard = dataPlayerMemberCard.dataMemberCard.indexTypeColor,
			isLock = dataPlayerMemberCard.isLock,
			isTeam = dataPlayerMemberCard.isTeam
		};

		// The thumbnail loads asynchronously into the card's texture helper. Failures are only
		// logged.
		Bank.ConnectTexture2D.LoadTexture2D("thumbnailCardMember", dataPlayerMemberCard.dataMemberCard.loadNameThumbnail, dataUI.dataCardMember.ImgCharCard.HandleTexture2D, HandleFail);
		uiPageUpgradeAnim.Init(dataUI);
		OpenPage();
	}

	public void OnClickConfirm()
	{
		ClosePage(OrderPages.EPage.PageUpgradeLevel, OrderPages.EScene.None, 0.4f);
	}

	private void HandleLoadImageFail(string _fail)
	{
		print("HandleLoadImageFail" + _fail);
	}

	public void HandleFail(string error)
	{
		Debug.Log(error);
	}
}
