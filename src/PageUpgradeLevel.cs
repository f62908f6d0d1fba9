/*
 * Runs a page where the player picks a target member card and feeds other cards into it to raise
 * its level. Init restores the saved sort index and calls RefreshAPI, which chains two player
 * requests (player data, then the card list). The card-list handler re-finds the target by id, and
 * SortCard then hands off to OnLoadMemberCardList, which rebuilds dataUI and opens the page. Card
 * clicks toggle cards in selectedCard, updating the total exp, the CalExp preview and a coin
 * price. Upgrading passes the target, exp and selected ids to a confirm popup through
 * Bank.ClientData; a confirmed level gain opens the animation page, and every confirm reloads.
 */
using static DataAPI;
using DataStruct;
using System.Collections.Generic;
using UnityEngine;

public class PageUpgradeLevel : PageBase
{
	private UIPageUpgradeLevel uiPageUpgradeExp;
	public UIPageUpgradeLevel.Data dataUI;

	private List<DataPlayerMemberCard> playerMemberCardLists;
	/// <summary>
	/// The card being upgraded. An empty idPlayerMemberCard means no target is chosen, which
	/// switches the page to its no-card display and makes HandleSortCard do nothing.
	/// </summary>
	private DataPlayerMemberCard dataPlayerCardMember;
	/// <summary>
	/// Preview of the target after upgrading. CalExp writes the projected level and exp into it,
	/// and HandleClosePopUpConfirmUpgrade compares its level with the target's to decide whether to
	/// show the level-up animation.
	/// </summary>
	private DataPlayerMemberCard dataPlayerCardMember2;
	/// <summary>
	/// Cards chosen as material, capped by dataUI._maxSelect (10, set in OnLoadMemberCardList).
	/// </summary>
	public List<DataPlayerMemberCard> selectedCard;
	private DataPlayer playerData;
	/// <summary>
	/// Total exp the selected cards add to the target. It is reset to 0 by RefreshAPI,
	/// OnLoadMemberCardList and OnClickUnselect.
	/// </summary>
	public int exp;

	private DataLanguage langWarning = new DataLanguage()
	{
		en = "Not enough money to upgrade the character level.",
		th = "เงินไม่เพียงพอสำหรับการอัพเกรดเลเวลตัวละคร"
	};

	/// <summary>
	/// Saved under the client-data key "indexSortListCard" and cast to
	/// PopupSelectMember.IndexSortCard in SortCard.
	/// </summary>
	private int indexSortListCard;

	public override void Init()
	{
		base.Init();

		uiPageUpgradeExp = uiBase.GetComponent<UIPageUpgradeLevel>();
		dataUI = new UIPageUpgradeLevel.Data();
		playerMemberCardLists = new List<DataPlayerMemberCard>();
		dataPlayerCardMember = new DataPlayerMemberCard();
		playerData = new DataPlayer();
		indexSortListCard = Bank.ClientData.GetData<int>("indexSortListCard", 0);

		RefreshAPI();
	}

	public void RefreshAPI()
	{
		AssetLoading.LoadingDefault("Load data player...");
		// Clears the exp total, the preview and the selection before reloading, so a finished
		// upgrade leaves no stale material behind.
		exp = 0;
		dataPlayerCardMember2 = new DataPlayerMemberCard();
		selectedCard = new List<DataPlayerMemberCard>();
		// First link of the load chain. HandleLoadPlayerData requests the card list, whose handler
		// sorts the list and rebuilds the page.
		Bank.ConnectAPI.RequestAPIPlayer<PlayerDataPlayer>("test_players/API_Player_Data_Player", "p1", HandleLoadPlayerData, HandleFail<PlayerDataPlayer>);
	}

	public void HandleLoadPlayerData(PlayerDataPlayer _playerData)
	{

		// Kept for the coin check in OnClickUpgrade and for limitCard in the popup data.
		playerData = _playerData.data;
		Bank.ConnectAPI.RequestAPIPlayer<PlayerDataListMemberCard>("test_player_member_cards/API_Player_DataList_MemberCard", "p1", HandleLoadPLayerMemberCardLists, HandleFail<PlayerDataListMemberCard>);
	}

	public void HandleLoadPLayerMemberCardLists(PlayerDataListMemberCard _playerMemberCardLists)
	{
		playerMemberCardLists = _playerMemberCardLists.listData;
		// The reloaded list holds fresh card data, so the target is matched again by id to pick up
		// its new level and exp. The match is stored under "playerMemberCardSelected", and the
		// preview is read back from that key. With no match, the old target object stays.
		if (!string.IsNullOrEmpty(dataPlayerCardMember.idPlayerMemberCard))
		{
			foreach (var cards in playerMemberCardLists)
			{
				if (cards.idPlayerMemberCard == dataPlayerCardMember.idPlayerMemberCard)
				{
					dataPlayerCardMember = cards;
					Bank.ClientData.SetData<DataPlayerMemberCard>("playerMemberCardSelected", cards);
					dataPlayerCardMember2 = Bank.ClientData.GetData<DataPlayerMemberCard>("playerMemberCardSelected", new DataPlayerMemberCard());
					break;
				}
			}
		}

		// SortCard always ends in OnLoadMemberCardList, so this both orders the list and rebuilds
		// and opens the page.
		SortCard(indexSortListCard);
	}

	public void OnLoadMemberCardList()
	{
		exp = 0;
		selectedCard = new List<DataPlayerMemberCard>();

		// dataUI is rebuilt only when the player owns cards. Otherwise it keeps whatever it held
		// before.
		if (playerMemberCardLists.Count > 0)
		{
			// exp was just reset to 0, so _price starts at 0. The next power and mental values
			// equal the current ones until CalExp runs.
			dataUI = new UIPageUpgradeLevel.Data()
			{
				_level = dataPlayerCardMember.level,
				_maxLevel = dataPlayerCardMember.GetMaxLevel,
				_currentExp = dataPlayerCardMember.exp,
				_maxExp = dataPlayerCardMember.GetMaxExp(constantValue.expCard),
				_price = (dataPlayerCardMember.dataMemberCard.GetIndexRarity + 1) * exp * constantValue.coinUpgrade,
				_currentSelect = 0,
				_maxSelect = 10,
				_power = dataPlayerCardMember.GetPowerCardPlayer,
				_nextPower = dataPlayerCardMember.GetPowerCardPlayer,
				_mental = dataPlayerCardMember.GetHpCardPlayer,
				_nextMental = dataPlayerCardMember.GetHpCardPlayer,
				typePower = dataPlayerCardMember.dataMemberCard.indexTypeColor,
				dataCardSelect = new UICardMember.Data()
				{
					IdCard = dataPlayerCardMember.idPlayerMemberCard,
					LevelCard = dataPlayerCardMember.level,
					RareRityCard = dataPlayerCardMember.dataMemberCard.GetIndexRarity,
					EnchanceCard = dataPlayerCardMember.enhance,
					StarCard = dataPlayerCardMember.star,
					ColorCard = dataPlayerCardMember.dataMemberCard.indexTypeColor,
					isLock = dataPlayerCardMember.isLock,
					isTeam = dataPlayerCardMember.isTeam
				},
				dataPopUpSelectMember = new UIPopUpSelectMember.Data()
				{
					indexCountCard = playerMemberCardLists.Count,
					indexMaxCard = playerData.limitCard
				}
			};

			if (!string.IsNullOrEmpty(dataPlayerCardMember.idPlayerMemberCard))
			{
				Bank.ConnectTexture2D.LoadTexture2D("thumbnailCardMember", dataPlayerCardMember.dataMemberCard.loadNameThumbnail, dataUI.dataCardSelect.ImgCharCard.HandleTexture2D, HandleFail);
			}

			// Each entry pairs an index with the name of an IndexSortCard option, for the sort
			// choices in the select popup.
			dataUI.dataPopUpSelectMember.listDataSort = new List<UIPopUpSelectMember.DataSort>
			{
				new UIPopUpSelectMember.DataSort { Id = 0, Name = PopupSelectMember.IndexSortCard.None.ToString() },
				new UIPopUpSelectMember.DataSort { Id = 1, Name = PopupSelectMember.IndexSortCard.Name.ToString() },
				new UIPopUpSelectMember.DataSort { Id = 2, Name = PopupSelectMember.IndexSortCard.Level.ToString() },
				new UIPopUpSelectMember.DataSort { Id = 3, Name = PopupSelectMember.IndexSortCard.Rarity.ToString() },
				new UIPopUpSelectMember.DataSort { Id = 4, Name = PopupSelectMember.IndexSortCard.Star.ToString() },
				new UIPopUpSelectMember.DataSort { Id = 5, Name = PopupSelectMember.IndexSortCard.Enhance.ToString() },
				new UIPopUpSelectMember.DataSort { Id = 6, Name = PopupSelectMember.IndexSortCard.Color.ToString() },
				new UIPopUpSelectMember.DataSort { Id = 7, Name = PopupSelectMember.IndexSortCard.Power.ToString() },
				new UIPopUpSelectMember.DataSort { Id = 8, Name = PopupSelectMember.IndexSortCard.Mental.ToString() }
			};

			// Every card except the target is listed in the current sort order. Locked and team
			// cards still appear, but CheckAddSelect refuses them.
			foreach (var item in playerMemberCardLists)
			{
				if (item.idPlayerMemberCard != dataPlayerCardMember.idPlayerMemberCard)
				{
					var _dataCard = new UICardMember.Data()
					{
						IdCard = item.idPlayerMemberCard,
						LevelCard = item.level,
						RareRityCard = item.dataMemberCard.GetIndexRarity,
						EnchanceCard = item.enhance,
						StarCard = item.star,
						ColorCard = item.dataMemberCard.indexTypeColor,
						isLock = item.isLock,
						isTeam = item.isTeam
					};
					Bank.ConnectTexture2D.LoadTexture2D("thumbnailCardMember", item.dataMemberCard.loadNameThumbnail, _dataCard.ImgCharCard.HandleTexture2D, HandleFail);
					dataUI.dataPopUpSelectMember.listDataCard.Add(_dataCard);
				}
			}

			// Replaces the total card count set above with the number of listed cards, which
			// excludes the target.
			dataUI.dataPopUpSelectMember.indexCountCard = dataUI.dataPopUpSelectMember.listDataCard.Count;
		}

		// With no target, the popup list is emptied and the sort control gets index 0 and false.
		// With a target, it gets the saved index and true only when cards exist.
		if (string.IsNullOrEmpty(dataPlayerCardMember.idPlayerMemberCard))
		{
			dataUI.dataPopUpSelectMember.listDataCard = new List<UICardMember.Data>();
			uiPageUpgradeExp.Init(dataUI, UIPageUpgradeLevel.TypeDisplay.UpGradeLevelNonCard);
			uiPageUpgradeExp.PopUpSelectMemberInit.SetValue(0, false);
		}
		else
		{
			uiPageUpgradeExp.Init(dataUI, UIPageUpgradeLevel.TypeDisplay.UpGradeLevel);
			if (playerMemberCardLists.Count <= 0)
			{
				uiPageUpgradeExp.PopUpSelectMemberInit.SetValue(0, false);
			}
			else
			{
				uiPageUpgradeExp.PopUpSelectMemberInit.SetValue(indexSortListCard, true);
			}
		}
		AssetLoading.CloseLoading();


		// Runs on every reload and every sort change.
		OpenPage();

	}

	/// <summary>
	/// Toggles a card as material. A card already in selectedCard is removed. A new card is added
	/// only while under _maxSelect, while the preview level is below the max level, and when it is
	/// neither locked nor in a team. Its exp is doubled when it shares the target's character, for
	/// example 100 becomes 200. Removal subtracts the same amount because it is recomputed the same
	/// way. Afterwards CalExp rebuilds the preview from the target's stored exp plus the new total.
	/// </summary>
	public void OnClickMemberCard(string _memberCardId)
	{
		SoundControlScript.PlaySound("clickcard");
		DataPlayerMemberCard card = CheckRemoveSelect(_memberCardId);
		// CheckRemoveSelect returns an empty card on a miss, so a non-empty id means the card is
		// already selected.
		bool isRemove = !string.IsNullOrEmpty(card.idPlayerMemberCard);
		if (!isRemove)
		{
			// Uses the preview level, so once the projection reaches max level no more cards can
			// be added.
			if (selectedCard.Count < dataUI._maxSelect && dataUI._level < dataPlayerCardMember.GetMaxLevel)
			{
				card = CheckAddSelect(_memberCardId);
				if (string.IsNullOrEmpty(card.idPlayerMemberCard))
					return;
			}
			else
			{
				return;
			}
		}
		int inc = card.GetExpToUpgrade(constantValue.expUpgrade);
		if (dataPlayerCardMember.GetDataCharacter.idCharacter == card.GetDataCharacter.idCharacter)
		{
			inc = inc * 2;
		}

		if (isRemove)
		{
			exp = exp - inc;
			// The _currentExp change here is overwritten by CalExp a few lines below.
			dataUI._currentExp = dataUI._currentExp - inc;
			selectedCard.Remove(card);
			dataUI._currentSelect--;
			dataUI.dataPopUpSelectMember.listIdCardSelect.Remove(_memberCardId);
		}
		else
		{
			exp = exp + inc;
			dataUI._currentExp = dataUI._currentExp + inc;
			selectedCard.Add(card);
			dataUI._currentSelect++;
			dataUI.dataPopUpSelectMember.listIdCardSelect.Add(_memberCardId);
		}
		CalExp(dataPlayerCardMember.exp, exp, dataPlayerCardMember.GetMaxExp(constantValue.expCard), dataPlayerCardMember.level);
		// Price is (rarity index + 1) × exp × coinUpgrade. For example, rarity index 2, exp 300
		// and coinUpgrade 5 give 3 × 300 × 5 = 4500.
		dataUI._price = (dataPlayerCardMember.dataMemberCard.GetIndexRarity + 1) * exp * constantValue.coinUpgrade;
		uiPageUpgradeExp.Init(dataUI, UIPageUpgradeLevel.TypeDisplay.UpGradeLevel);
	}

	/// <summary>
	/// Searches only the current selection by id. Returns an empty card when the id is not
	/// selected.
	/// </summary>
	private DataPlayerMemberCard CheckRemoveSelect(string _id)
	{
		DataPlayerMemberCard _res = new DataPlayerMemberCard();
		for (int i = 0; i < selectedCard.Count; i++)
		{
			if (selectedCard[i].idPlayerMemberCard == _id)
			{
				_res = selectedCard[i];
				break;
			}
		}
		return _res;
	}

	/// <summary>
	/// Searches the full card list by id and returns the card only if it is unlocked and not in a
	/// team. Otherwise it returns an empty card.
	/// </summary>
	private DataPlayerMemberCard CheckAddSelect(string _id)
	{
		DataPlayerMemberCard _res = new DataPlayerMemberCard();
		for (int i = 0; i < playerMemberCardLists.Count; i++)
		{
			DataPlayerMemberCard tempData = playerMemberCardLists[i];
			if (tempData.idPlayerMemberCard == _id && !tempData.isLock && !tempData.isTeam)
			{
				_res = tempData;
				break;
			}
		}
		return _res;
	}

	/// <summary>
	/// Projects level-ups recursively. While current + exp reaches max and star × 10 ≥ level, the
	/// leftover carries to the next level, and max grows by expCard × (rarity index + 1). For
	/// example, current 80, exp 50, max 100, level 3 and star 1 recurse to (0, 30, 100 + expCard ×
	/// (r + 1), 4). The final values go into the preview card and dataUI.
	/// </summary>
	public void CalExp(float current, float exp, float max, int level)
	{
		if (current + exp >= max && dataPlayerCardMember.star * 10 >= level)
		{
			CalExp(0, exp + current - max, max + (constantValue.expCard * (dataPlayerCardMember.dataMemberCard.GetIndexRarity + 1)), level + 1);
			return;
		}
		// The float sum is truncated to int for the preview card.
		dataPlayerCardMember2.exp = (int)(current + exp);
		dataPlayerCardMember2.level = level;
		dataUI._nextPower = dataPlayerCardMember2.GetPowerCardPlayer;
		dataUI._nextMental = dataPlayerCardMember2.GetHpCardPlayer;
		dataUI._currentExp = (current + exp);
		dataUI._maxExp = max;
		dataUI._level = level;
		dataUI._maxLevel = dataPlayerCardMember2.GetMaxLevel;
		// At or past the target's max level, the preview is pinned to that level with 0 exp.
		if (dataPlayerCardMember.GetMaxLevel <= level)
		{
			dataPlayerCardMember2.level = dataPlayerCardMember.GetMaxLevel;
			dataPlayerCardMember2.exp = 0;
			dataUI._currentExp = 0;
			dataUI._level = dataPlayerCardMember2.GetMaxLevel;
			dataUI._nextPower = dataPlayerCardMember2.GetPowerCardPlayer;
			dataUI._nextMental = dataPlayerCardMember2.GetHpCardPlayer;
			dataUI._maxExp = dataPlayerCardMember2.GetMaxExp(constantValue.expCard);
		}

	}

	/// <summary>
	/// Does nothing when no card is selected. Otherwise it clears the selection and restores the
	/// shown level, max level and exp to the target's stored values.
	/// </summary>
	public void OnClickUnselect()
	{
		SoundControlScript.PlaySound("pressbtn");
		if (selectedCard.Count > 0)
		{
			dataUI._currentSelect = 0;
			exp = 0;
			dataUI._level = dataPlayerCardMember.level;
			dataUI._maxLevel = dataPlayerCardMember.GetMaxLevel;
			dataUI._currentExp = dataPlayerCardMember.exp;
			selectedCard = new List<DataPlayerMemberCard>();
			dataUI.dataPopUpSelectMember.listIdCardSelect = new List<string>();
			uiPageUpgradeExp.Init(dataUI, UIPageUpgradeLevel.TypeDisplay.UpGradeLevel);
		}
	}

	public void OnClickSelectmember(string memberId)
	{
		SoundControlScript.PlaySound("pressbtn");
		// Sets "pageType" to "level" before the shared select-member popup opens.
		Bank.ClientData.SetData<string>("pageType", "level");
		CallPopupPage(OrderPages.EPage.PopUpSelectMember, HandleClosePopUpSelectMember, false);
	}

	public void HandleClosePopUpSelectMember(bool confirm)
	{
		if (!confirm) return;
		// On confirm, the chosen card is read from "playerMemberCardSelected" into both the target
		// and the preview, and the page is rebuilt.
		dataPlayerCardMember = Bank.ClientData.GetData<DataPlayerMemberCard>("playerMemberCardSelected", new DataPlayerMemberCard());
		dataPlayerCardMember2 = Bank.ClientData.GetData<DataPlayerMemberCard>("playerMemberCardSelected", new DataPlayerMemberCard());
		OnLoadMemberCardList();

	}
	public void OnClickUpgrade()
	{
		SoundControlScript.PlaySound("clickupgrade");
		// Needs at least one material card and more than one card left over. For example, with 5
		// owned cards, 3 selected passes (2 > 1) but 4 selected fails.
		if (playerMemberCardLists.Count - selectedCard.Count > 1 && selectedCard.Count > 0)
		{
			if (playerData.coin >= dataUI._price)
			{
				// The confirm popup gets the target, the exp total and the selected ids through
				// these client-data keys.
				Bank.ClientData.SetData<DataPlayerMemberCard>("cardCurrentEXP", dataPlayerCardMember);
				Bank.ClientData.SetData<int>("exp", exp);
				Bank.ClientData.SetData<List<string>>("cardIdSelectedList", dataUI.dataPopUpSelectMember.listIdCardSelect);
				CallPopupPage(OrderPages.EPage.PopUpConfirmUpgrade, HandleClosePopUpConfirmUpgrade, false);
			}
			else
			{
				// Too few coins: a message box shows the localized warning with type 1.
				Bank.ClientData.SetData<string>("strMessage", langWarning.Get);
				Bank.ClientData.SetData<int>("indexTypeMessage", 1);
				CallPopupPage(OrderPages.EPage.PopupMessageBox);
			}
		}
	}

	public void HandleClosePopUpConfirmUpgrade(bool confirm)
	{
		if (confirm)
		{
			// The animation page opens only when the preview projected a higher level. RefreshAPI
			// reloads the data on every confirm.
			if (dataPlayerCardMember2.level > dataPlayerCardMember.level)
			{
				Bank.ClientData.SetData<int>("newLevel", dataPlayerCardMember2.level);
				ClosePage(OrderPages.EPage.PageUpgradeLevelAnim, OrderPages.EScene.None, 0.4f);
			}
			RefreshAPI();
		}
	}

	public void HandleSortCard(int _index)
	{
		// Sorting is ignored until a target is chosen. A repeated index is also skipped, so no
		// reload happens.
		if(string.IsNullOrEmpty(dataPlayerCardMember.idPlayerMemberCard))
		{
			return;
		}
		if (_index != indexSortListCard)
		{
			indexSortListCard = _index;
			Bank.ClientData.SetData<int>("indexSortListCard", indexSortListCard);
			SortCard(indexSortListCard);
		}
	}

	private void SortCard(int _index)
	{
		// None or any unmatched index leaves the list order unchanged. Both paths then rebuild the
		// page.
		switch ((PopupSelectMember.IndexSortCard)_index)
		{
			case PopupSelectMember.IndexSortCard.Name:
				playerMemberCardLists.Sort(SortByName);
				break;
			case PopupSelectMember.IndexSortCard.Level:
				playerMemberCardLists.Sort(SortByLevel);
				break;
			case PopupSelectMember.IndexSortCard.Rarity:
				playerMemberCardLists.Sort(SortByRarity);
				break;
			case PopupSelectMember.IndexSortCard.Star:
				playerMemberCardLists.Sort(SortByStar);
				break;
			case PopupSelectMember.IndexSortCard.Enhance:
				playerMemberCardLists.Sort(SortByEnhance);
				break;
			case PopupSelectMember.IndexSortCard.Color:
				playerMemberCardLists.Sort(SortByColor);
				break;
			case PopupSelectMember.IndexSortCard.Power:
				playerMemberCardLists.Sort(SortByPower);
				break;
			case PopupSelectMember.IndexSortCard.Mental:
				playerMemberCardLists.Sort(SortByMental);
				break;
		}
		OnLoadMemberCardList();
	}

	/// <summary>
	/// Name, rarity and color sort ascending. Level, star, enhance, power and mental sort
	/// descending because their comparers compare card2 to card1.
	/// </summary>
	public int SortByName(DataPlayerMemberCard _card1, DataPlayerMemberCard _card2)
	{
		return _card1.dataMemberCard.GetNameCard.CompareTo(_card2.dataMemberCard.GetNameCard);
	}

	public int SortByLevel(DataPlayerMemberCard _card1, DataPlayerMemberCard _card2)
	{
		return _card2.level.CompareTo(_card1.level);
	}

	public int SortByRarity(DataPlayerMemberCard _card1, DataPlayerMemberCard _card2)
	{
		return _card1.dataMemberCard.GetIndexRarity.CompareTo(_card2.dataMemberCard.GetIndexRarity);
	}

	public int SortByStar(DataPlayerMemberCard _card1, DataPlayerMemberCard _card2)
	{
		return _card2.star.CompareTo(_card1.star);
	}

	public int SortByEnhance(DataPlayerMemberCard _card1, DataPlayerMemberCard _card2)
	{
		return _card2.enhance.CompareTo(_card1.enhance);
	}

	public int SortByColor(DataPlayerMemberCard _card1, DataPlayerMemberCard _card2)
	{
		return _card1.dataMemberCard.indexTypeColor.CompareTo(_card2.dataMemberCard.indexTypeColor);
	}

	public int SortByPower(DataPlayerMemberCard _card1, DataPlayerMemberCard _card2)
	{
		return _card2.GetPowerCardPlayer.CompareTo(_card1.GetPowerCardPlayer);
	}

	public int SortByMental(DataPlayerMemberCard _card1, DataPlayerMemberCard _card2)
	{
		return _card2.GetHpCardPlayer.CompareTo(_card1.GetHpCardPlayer);
	}



	public void HandleFail(string error)
	{
		print(error);
	}

}
