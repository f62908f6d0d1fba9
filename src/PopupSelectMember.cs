/*
 * Shows the player's member cards as a grid to pick from, locks the cards that cannot be picked
 * for the current page type, and lets the player re-sort the list. Init reads the page type,
 * chosen card, chosen team and the saved sort index from Bank.ClientData, then chains two
 * requests: player data first, then the card list. The card-list handler sorts the list and builds
 * the UI. Each new sort choice re-sorts the shared list in place and rebuilds the whole UI through
 * SetUI, which also opens the page. A click stores the matching card under
 * "playerMemberCardSelected" and closes the popup with true.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DataStruct;
using static DataAPI;

public class PopupSelectMember : PageBase {
	protected UIPopUpSelectMember uiPopUpSelectMember;
	public UIPopUpSelectMember.Data dataUI;
	public PlayerDataListMemberCard playerMemberCardLists;
	/// <summary>
	/// In "dance" mode an empty idPlayerMemberCard here switches the lock rule from team membership
	/// to matching this exact card.
	/// </summary>
	protected DataPlayerMemberCard chooseCard = null;
	protected DataPlayerTeam chooseTeam = null;
	/// <summary>
	/// Stays a fresh empty card if a clicked id matches nothing in the list, and that empty card is
	/// still stored on click.
	/// </summary>
	protected DataPlayerMemberCard playerMemberCardSelected = null;
	protected PlayerDataPlayer playerData;

	/// <summary>
	/// Only "level", "star", "enhance" and "dance" are checked; any other value leaves the frame
	/// Passive and locks no card.
	/// </summary>
	protected string pageType;
	/// <summary>
	/// Holds an IndexSortCard value as an int; it picks the sort order, the stat shown on each card
	/// and the dropdown value, and is saved under "indexSortListCard".
	/// </summary>
	int indexSortListCard;

	public override void Init () {
		base.Init ();

		uiPopUpSelectMember = uiBase.GetComponent<UIPopUpSelectMember> ();
		dataUI = new UIPopUpSelectMember.Data ();
		playerMemberCardLists = new PlayerDataListMemberCard ();
		playerMemberCardSelected = new DataPlayerMemberCard ();
		playerData = new PlayerDataPlayer ();
		pageType = Bank.ClientData.GetData<string> ("pageType", "", true);
		chooseCard = Bank.ClientData.GetData<DataPlayerMemberCard> ("chooseCard", new DataPlayerMemberCard (), true);
		chooseTeam = Bank.ClientData.GetData<DataPlayerTeam> ("chooseTeam", new DataPlayerTeam (), true);
		indexSortListCard = Bank.ClientData.GetData<int> ("indexSortListCard", 0,true);

		// Runs before the requests so typeFrame is already set when SetUI passes it to the UI.
		CheckTypeFrame (pageType);
		uiPopUpSelectMember.SetBackBtn (isPopup);
		// Player data must come first because SetUI reads limitCard from it; the card list is
		// requested only from HandleLoadPlayerData.
		Bank.ConnectAPI.RequestAPIPlayer<PlayerDataPlayer> ("test_players/API_Player_Data_Player", "p1", HandleLoadPlayerData, HandleFail<PlayerDataPlayer>);
	}

	UICardMember.TypeFrame typeFrame;
	/// <summary>
	/// Starts from Passive, so "dance" and any unknown page type both end as Passive; only "level",
	/// "star" and "enhance" switch to Default.
	/// </summary>
	void CheckTypeFrame (string _pageType) {
		typeFrame = UICardMember.TypeFrame.Passive;
		switch (_pageType) {
		case "level":
			typeFrame = UICardMember.TypeFrame.Default;
			break;
		case "star":
			typeFrame = UICardMember.TypeFrame.Default;
			break;
		case "enhance":
			typeFrame = UICardMember.TypeFrame.Default;
			break;
		case "dance":
			typeFrame = UICardMember.TypeFrame.Passive;
			break;
		}
	}

	public void HandleLoadPlayerData (PlayerDataPlayer _playerData){
		playerData = _playerData;
		Bank.ConnectAPI.RequestAPIPlayer<PlayerDataListMemberCard> ("test_player_member_cards/API_Player_DataList_MemberCard", "p1", HandleLoadPlayerMemberCardLists, HandleFail<PlayerDataListMemberCard>);
	}

	public void HandleLoadPlayerMemberCardLists(PlayerDataListMemberCard _playerMemberCardLists){
		playerMemberCardLists = _playerMemberCardLists;
		// SortCard always ends in SetUI, so this both orders and draws the list; with index 0
		// (None) the server order is kept.
		SortCard (indexSortListCard);
	}


	/// <summary>
	/// Sets isLockClick for one card. For example, on "star" a card with star 5 is locked and one
	/// with star 4 is not; on "level" the limit is the card's own GetMaxLevel.
	/// </summary>
	bool CheckIsConditionLockClick(DataPlayerMemberCard _card){
		bool isRes = false;

		switch (pageType) {
		case "level":
			if (_card.level >= _card.GetMaxLevel) {
				isRes = true;
			}
			break;
		case "star":
			if (_card.star >= 5) {
				isRes = true;
			}
			break;
		case "enhance":
			if (_card.enhance >= 5) {
				isRes = true;
			}
			break;
		case "dance":
			// With no chosen card, any card whose member id already appears in chooseTeam is
			// locked; with a chosen card, only that same player card is locked.
			if (string.IsNullOrEmpty (chooseCard.idPlayerMemberCard)) {
				if (CheckFillMemberInTeam (_card.dataMemberCard.idMemberCard)) {
					isRes = true;
				}
			} else {
				if (_card.idPlayerMemberCard == chooseCard.idPlayerMemberCard) {
					isRes = true;
				}
			}
			break;
		}

		return isRes;
	}

	public void SetUI () {
		// A new Data object on each build means cards from an earlier build are not carried into
		// listDataCard. The sort option Ids equal the IndexSortCard ordinals that SortCard and
		// CheckTypeShow switch on.
		dataUI = new UIPopUpSelectMember.Data () {
			indexCountCard = playerMemberCardLists.listData.Count,
			indexMaxCard = playerData.data.limitCard,
			listDataSort = new List<UIPopUpSelectMember.DataSort> {
				new UIPopUpSelectMember.DataSort { Id = 0, Name = IndexSortCard.None.ToString () },
				new UIPopUpSelectMember.DataSort { Id = 1, Name = IndexSortCard.Name.ToString () },
				new UIPopUpSelectMember.DataSort { Id = 2, Name = IndexSortCard.Level.ToString () },
				new UIPopUpSelectMember.DataSort { Id = 3, Name = IndexSortCard.Rarity.ToString () },
				new UIPopUpSelectMember.DataSort { Id = 4, Name = IndexSortCard.Star.ToString () },
				new UIPopUpSelectMember.DataSort { Id = 5, Name = IndexSortCard.Enhance.ToString () },
				new UIPopUpSelectMember.DataSort { Id = 6, Name = IndexSortCard.Color.ToString () },
				new UIPopUpSelectMember.DataSort { Id = 7, Name = IndexSortCard.Power.ToString () },
				new UIPopUpSelectMember.DataSort { Id = 8, Name = IndexSortCard.Mental.ToString () }
			}
		};

		// Must run before the UI Init below, which reads typePointShow.
		CheckTypeShow ();
		for (int i = 0; i < playerMemberCardLists.listData.Count; i++) {
			FillData (playerMemberCardLists.listData[i]);
		}
		uiPopUpSelectMember.Init (dataUI,UICardMember.TypeDisplay.Lock,typeFrame, typePointShow);	   

		// An empty list resets the sort control to 0 and passes false; otherwise the saved sort
		// index is restored.
		if (playerMemberCardLists.listData.Count <= 0) {
			uiPopUpSelectMember.SetValue (0, false);
		}else {
			uiPopUpSelectMember.SetValue (indexSortListCard, true);			
		}

		// Called on every rebuild, including each re-sort.
		OpenPage ();
	}

	/// <summary>
	/// Compares member ids (dataMemberCard.idMemberCard), not player card ids, so a different copy
	/// of a member already in the team also matches.
	/// </summary>
	bool CheckFillMemberInTeam(string _id){
		for (int i = 0; i < chooseTeam.listPlayerMemberCard.Count; i++) {
			if (chooseTeam.listPlayerMemberCard [i].dataMemberCard.idMemberCard == _id) {
				return true;
			}
		}

		return false;
	}
                                                                                                                         
	private void FillData (DataPlayerMemberCard item) {
		UICardMember.Data tempdata;
		tempdata = new UICardMember.Data () {
			IdCard = item.idPlayerMemberCard,
			LevelCard = item.level,
			indexPassive = item.dataMemberCard.dataPassiveSkill.indexPassive,
			indexCenterSkill = item.dataMemberCard.dataCenterSkill.indexCenterSkill,
			pointShow = item.GetPointStat(indexSortListCard),
			RareRityCard = item.dataMemberCard.GetIndexRarity,
			EnchanceCard = item.enhance,
			StarCard = item.star,
			ColorCard = item.dataMemberCard.indexTypeColor,
			isLock = item.isLock,
			isTeam = item.isTeam,
			isLockClick = CheckIsConditionLockClick(item)
		};

		// The texture arrives through a callback into tempdata.ImgCharCard, which may happen after
		// the card has been added below.
		Bank.ConnectTexture2D.LoadTexture2D ("thumbnailCardMember", item.dataMemberCard.loadNameThumbnail, tempdata.ImgCharCard.HandleTexture2D, HandleFail);
		dataUI.listDataCard.Add (tempdata);
	}

	UICardMember.TypePointShow typePointShow;
	/// <summary>
	/// Only Level, Star, Enhance, Power and Mental show a point; None, Name, Rarity and Color fall
	/// through to none.
	/// </summary>
	void CheckTypeShow(){
		switch (indexSortListCard) {
		case (int)IndexSortCard.Level:
			typePointShow = UICardMember.TypePointShow.level;
			break;
		case (int)IndexSortCard.Star:
			typePointShow = UICardMember.TypePointShow.star;
			break;
		case (int)IndexSortCard.Enhance:
			typePointShow = UICardMember.TypePointShow.enhance;
			break;
		case (int)IndexSortCard.Power:
			typePointShow = UICardMember.TypePointShow.power;
			break;
		case (int)IndexSortCard.Mental:
			typePointShow = UICardMember.TypePointShow.mental;
			break;
		default:
			typePointShow = UICardMember.TypePointShow.none;
			break;
		}
	}

	public virtual void OnClickMemberCard(string _memberCardId){
		SoundControlScript.PlaySound ("clickcard", false);

		// Takes the first card whose player card id matches.
		foreach (DataPlayerMemberCard item in playerMemberCardLists.listData) {
			if (item.idPlayerMemberCard == _memberCardId) {
				playerMemberCardSelected = item;
				break;
			}
		}

		Bank.ClientData.SetData<DataPlayerMemberCard> ("playerMemberCardSelected", playerMemberCardSelected);
		ClosePopup (true);
	}

	public void HandleSortCard (int _index) {
		// Choosing the index already in use does nothing, so the list is not rebuilt.
		if (_index != indexSortListCard) {
			indexSortListCard = _index;
			Bank.ClientData.SetData<int> ("indexSortListCard", indexSortListCard);

			SortCard (indexSortListCard);
		}
	}

	/// <summary>
	/// For None or an unknown index nothing is sorted, so the list keeps whatever order the last
	/// in-place sort left it in.
	/// </summary>
	void SortCard (int _index) {
		switch (_index) {
		case (int)IndexSortCard.Name:
			// List.Sort is not stable, so cards that compare equal may swap places between
			// rebuilds.
			playerMemberCardLists.listData.Sort (SortByName);
			break;
		case (int)IndexSortCard.Level:
			playerMemberCardLists.listData.Sort (SortByLevel);
			break;
		case (int)IndexSortCard.Rarity:
			playerMemberCardLists.listData.Sort (SortByRarity);
			break;
		case (int)IndexSortCard.Star:
			playerMemberCardLists.listData.Sort (SortByStar);
			break;
		case (int)IndexSortCard.Enhance:
			playerMemberCardLists.listData.Sort (SortByEnhance);
			break;
		case (int)IndexSortCard.Color:
			playerMemberCardLists.listData.Sort (SortByColor);
			break;
		case (int)IndexSortCard.Power:
			playerMemberCardLists.listData.Sort (SortByPower);
			break;
		case (int)IndexSortCard.Mental:
			playerMemberCardLists.listData.Sort (SortByMental);
			break;
		}
		SetUI ();
	}
	
	/// <summary>
	/// Name and Color sort ascending; every other comparer swaps its arguments to sort descending.
	/// For example, levels 10 and 30 put the level 30 card first.
	/// </summary>
	public int SortByName (DataPlayerMemberCard _card1, DataPlayerMemberCard _card2) {
		return _card1.dataMemberCard.GetNameCard.CompareTo (_card2.dataMemberCard.GetNameCard);
	}

	public int SortByLevel (DataPlayerMemberCard _card1, DataPlayerMemberCard _card2) {
		return _card2.level.CompareTo (_card1.level);
	}

	public int SortByRarity (DataPlayerMemberCard _card1, DataPlayerMemberCard _card2) {
		return _card2.dataMemberCard.GetIndexRarity.CompareTo (_card1.dataMemberCard.GetIndexRarity);
	}

	public int SortByStar (DataPlayerMemberCard _card1, DataPlayerMemberCard _card2) {
		return _card2.star.CompareTo (_card1.star);
	}

	public int SortByEnhance (DataPlayerMemberCard _card1, DataPlayerMemberCard _card2) {
		return _card2.enhance.CompareTo (_card1.enhance);
	}

	public int SortByColor (DataPlayerMemberCard _card1, DataPlayerMemberCard _card2) {
		return _card1.dataMemberCard.indexTypeColor.CompareTo (_card2.dataMemberCard.indexTypeColor);
	}

	public int SortByPower (DataPlayerMemberCard _card1, DataPlayerMemberCard _card2) {
		return _card2.GetPowerCardPlayer.CompareTo (_card1.GetPowerCardPlayer);
	}

	public int SortByMental (DataPlayerMemberCard _card1, DataPlayerMemberCard _card2) {
		// The Mental option ranks cards by GetHpCardPlayer.
		return _card2.GetHpCardPlayer.CompareTo (_card1.GetHpCardPlayer);
	}

	public virtual void OnClickBack(){
		SoundControlScript.PlaySound ("pressbtn", false);
		ClosePopup (false);
	}

	public void HandleFail (string error) {
		print (error);
	}

	#region Sort

	/// <summary>
	/// The ordinals 0 to 8 are what gets saved and switched on, so reordering the members changes
	/// what a saved index means.
	/// </summary>
	public enum IndexSortCard {
		None,
		Name,
		Level,
		Rarity,
		Star,
		Enhance,
		Color,
		Power,
		Mental
	}
	#endregion
}
