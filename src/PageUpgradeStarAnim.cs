/*
 * Shows the star-upgrade result for the card stored under "playerMemberCardSelected". It builds
 * the card display data, loads its thumbnail and opens, and on confirm closes back to
 * PageMemberEvolution.
 */
using static DataAPI;
using DataStruct;
using UnityEngine;

public class PageUpgradeStarAnim : PageBase
{
	private UIPopUpUpgradeStarAnim uiPageUpgradeStarAnim;
	private UIPopUpUpgradeStarAnim.Data dataUI;
	private DataPlayerMemberCard dataPlayerMemberCard;

	public override void Init()
	{
		base.Init();
		uiPageUpgradeStarAnim = uiBase.GetComponent<UIPopUpUpgradeStarAnim>();
		dataUI = new UIPopUpUpgradeStarAnim.Data();

		dataPlayerMemberCard = Bank.ClientData.GetData<DataPlayerMemberCard>("playerMemberCardSelected", new DataPlayerMemberCard());

		OnLoadUI();
	}

	private void OnLoadUI()
	{
		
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

		// The thumbnail fills the card's texture helper when it arrives. Failures are only logged.
		Bank.ConnectTexture2D.LoadTexture2D("thumbnailCardMember", dataPlayerMemberCard.dataMemberCard.loadNameThumbnail, dataUI.dataCardMember.ImgCharCard.HandleTexture2D, HandleFail);
		uiPageUpgradeStarAnim.Init(dataUI);
		OpenPage();
	}

	public void OnClickConfirm()
	{
		ClosePage(OrderPages.EPage.PageMemberEvolution, OrderPages.EScene.None, 0.4f);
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
