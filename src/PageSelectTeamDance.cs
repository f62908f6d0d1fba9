/*
 * Runs the pre-play team screen for a song level. Init reads song, level and challenge data from
 * the shared client store and then starts a chain of API requests in which each callback starts
 * the next one: player data, center greetings, teams, the center skill and then each passive
 * skill. The chain ends in SetUI, which fills the UI data and opens the page. Buttons cycle
 * through teams, toggle 3D and the greeting, open member and coupon popups, and start play through
 * a limit check, a condition check, energy use and coupon use before the transition. ClosePage
 * writes is3D, the greeting choice, the team index and the team back to the client store for later
 * pages.
 */
using System.Collections.Generic;
using UnityEngine;
using DataStruct;
using static DataAPI;
using System;
using DataCenterSkill = DataAPI.DataCenterSkill;
using DataPassiveSkill = DataAPI.DataPassiveSkill;

/// <summary>
/// Screen controller. Every visual change goes through the UIPage_SelectTeamDance component, and
/// every load step is an asynchronous callback.
/// </summary>
public class PageSelectTeamDance : PageBase
{
    #region init
    /// <summary>
    /// View component taken from uiBase in Init. Nothing may touch it before Init runs.
    /// </summary>
    private UIPage_SelectTeamDance uiPageSelectTeamDance;
    /// <summary>
    /// Filled in two stages: SetHeaderUI fills the song and condition parts, and SetUI fills the
    /// team parts and then hands the object to the view's Init.
    /// </summary>
    public UIPage_SelectTeamDance.Data dataUI;

    private DataSongPlay dataSongPlay;
    private DataSongLevel dataSongLevel;
    private DataPlayerSongLevel dataPlayerSongLevel;
    /// <summary>
    /// Replaced on every teams response. indexTeamSelect indexes into this list.
    /// </summary>
    public List<DataPlayerTeam> playerDataListTeam;
    /// <summary>
    /// Team currently shown. Until a non-empty list arrives, it stays the empty team created in
    /// Init, or whichever team was last selected.
    /// </summary>
    private DataPlayerTeam dataPlayerTeam;
    public DataConditionChallenge dataCondition;
    private DataPlayer dataPlayer;
    /// <summary>
    /// Restored from the client store in Init, and saved again in ClosePage only when the current
    /// team has members.
    /// </summary>
    public int indexTeamSelect;
    private string challengeDetail;
    /// <summary>
    /// An empty value sends HandleClosePopupSelectMember down the direct switch-API path instead of
    /// opening the swap popup.
    /// </summary>
    private string cardIdSelected;

    /// <summary>
    /// Blocks repeated auto-edit requests. It is cleared only when the team changes or a
    /// member-switch popup is confirmed.
    /// </summary>
    private bool isAutoTeam;

    private bool is3D;
    /// <summary>
    /// When false, the 3D button is shown disabled. SetHeaderUI decides this value from the level
    /// and from whether the song has an animation name.
    /// </summary>
    private bool isEnableBtn3D;

    /// <summary>
    /// True when the center card's character has an entry in listDataCenterGreeting. Recomputed in
    /// every SetUI.
    /// </summary>
    private bool isUnlockExtraGreeting;
    /// <summary>
    /// The player's greeting choice. Forced false whenever the greeting button is disabled, so a
    /// hidden choice is never saved.
    /// </summary>
    private bool isSelectExtraGreeting;
    private DataItem dataItemCouponExp;
    private DataItem dataItemCouponCoin;

    /// <summary>
    /// Must be loaded before SetUI runs, because CheckDataCenterGreeting iterates over it.
    /// </summary>
    public List<DataCenterGreeting> listDataCenterGreeting;
    #endregion

    #region initial
    public override void Init()
    {
        base.Init();

        uiPageSelectTeamDance = this.uiBase.GetComponent<UIPage_SelectTeamDance>();

        this.dataUI = new UIPage_SelectTeamDance.Data();
        this.dataPlayerTeam = new DataPlayerTeam();

        this.indexTeamSelect = 0;
        this.cardIdSelected = "";

        // Each read falls back to a fresh empty object when the key is absent, so SetHeaderUI can
        // dereference these fields without null checks.
        this.dataSongLevel = Bank.ClientData.GetData("songLevel", new DataSongLevel());
        this.dataSongPlay = Bank.ClientData.GetData("songPlay", new DataSongPlay());
        this.dataCondition = Bank.ClientData.GetData("conditionData", new DataConditionChallenge());
        this.dataPlayerSongLevel = Bank.ClientData.GetData("playerSongLevel", new DataPlayerSongLevel());

        uiPageSelectTeamDance.SetUnUseCuponExp();
        uiPageSelectTeamDance.SetUnUseCuponCoin();

        // 3D defaults to on the first time. SetHeaderUI may still force it on or off for this
        // song.
        this.is3D = Bank.ClientData.GetData("is3D", true);
        // Overwrites the reset to 0 a few lines above with the index stored by the last ClosePage.
        indexTeamSelect = Bank.ClientData.GetData("indexTeamSelect", 0);

        isEnableBtn3D = true;
        this.isAutoTeam = false;

        // Needs dataCondition, dataSongLevel, dataPlayerSongLevel and dataSongPlay, which is why
        // it runs after the reads above.
        SetHeaderUI();

        // Starts the load chain: player, greetings, teams, skills, then SetUI.
        LoadDataPlayer();
    }

    private void LoadDataPlayer()
    {
        Bank.ConnectAPI.RequestAPIPlayer<PlayerDataPlayer>("test_players/API_Player_Data_Player", "p1", HandleDataPlayer, HandleFail<PlayerDataPlayer>);
    }

    private void HandleDataPlayer(PlayerDataPlayer _data)
    {
        dataPlayer = _data.data;

        // Greetings are requested only after player data arrives, so both are present before the
        // teams request starts.
        LoadDataListCenterGreeting();
    }

    private void LoadDataListCenterGreeting()
    {
        Bank.ConnectAPI.RequestAPIPlayer<PlayerDataListCenterGreeting>("test_player_items/API_Player_DataList_CenterGreeting", "p1", HandlePlayerDataListCenterGreeting, HandleFail<PlayerDataListCenterGreeting>);
    }

    private void HandlePlayerDataListCenterGreeting(PlayerDataListCenterGreeting _dataList)
    {
        listDataCenterGreeting = _dataList.listData;

        // Team loading comes last in the chain because SetUI depends on every list loaded before
        // it.
        RefreshAPI();
    }

    /// <summary>
    /// Bilingual texts read through Get and used in the header and in the warning popups.
    /// </summary>
    private DataLanguage langDetailModeMv = new DataLanguage()
    {
        en = "play song with mv mode.",
        th = "เล่นเพลงในโหมด mv"
    };

    private DataLanguage langDetailModeDance = new DataLanguage()
    {
        en = "play song with dance mode.",
        th = "เล่นเพลงในโหมดปกติ"
    };

    private DataLanguage langWaningCondition = new DataLanguage()
    {
        en = "Teams do not meet the condition.",
        th = "จัดทีมไม่ตรงตามเงื่อนไข"
    };

    private DataLanguage langWaningLimitCard = new DataLanguage()
    {
        en = "Players' cards are over limit.",
        th = "การ์ดของผู้เล่นมีจำนวนเกินจำกัด"
    };

    /// <summary>
    /// Decides the detail text and whether the clear, combo and score targets are shown. A
    /// challenge's own detail text takes priority over both mode texts.
    /// </summary>
    private void SetHeaderUI()
    {
        uiPageSelectTeamDance.SetEnableBtnItem(true);
        isEnableBtn3D = true;

        dataUI.isActiveCondition = false;
        if (!string.IsNullOrEmpty(dataCondition.detailCondition.Get))
        {
            dataUI._StrDetail = dataCondition.detailCondition.Get;
        }
        else
        {
            // Level index 4 is treated as MV mode: the item button and the 3D toggle are disabled
            // and 3D is forced on.
            if(dataSongLevel.indexLevel == 4)
            {
                dataUI._StrDetail = langDetailModeMv.Get;
                uiPageSelectTeamDance.SetEnableBtnItem(false);
                isEnableBtn3D = false;
                is3D = true;
            }
            else
            {
                dataUI._StrDetail = langDetailModeDance.Get;

                // Other levels show the level's clear, combo and score targets next to the
                // player's stored best values.
                dataUI.isActiveCondition = true;
                dataUI.conditionClear = dataSongLevel.conditionClear;
                dataUI.conditionCombo = dataSongLevel.conditionCombo;
                dataUI.conditionScore = dataSongLevel.conditionScore;

                dataUI.pointClear = dataPlayerSongLevel.heightClear;
                dataUI.pointCombo = dataPlayerSongLevel.heightCombo;
                dataUI.pointScore = dataPlayerSongLevel.heightScore;
            }
        }

        // A song with no animation name disables the 3D button and forces 3D off. Because this
        // check comes last, it overrides the MV-mode forcing above.
        if(string.IsNullOrEmpty(dataSongPlay.dataSong.nameAnimation))
        {
            isEnableBtn3D = false;
            is3D = false;
        }

        SetEnable3D(isEnableBtn3D, is3D);

        // Reuses the coupon popup's close handler to show coupon icons already in the client
        // store. That handler ignores its argument.
        HandleClosePopupUseCoupon(true);
    }

    private void SetEnable3D(bool _isEnable, bool _isOn)
    {
        uiPageSelectTeamDance.SetBtn3D(_isEnable, _isOn);
    }

    /// <summary>
    /// Greeting availability follows 3D. Disabling the button also drops the selection, so
    /// ClosePage cannot save a greeting while 3D is off.
    /// </summary>
    private void SetEnableGreeting(bool _isEnable, bool _isOn)
    {
        if (_isEnable)
        {
            uiPageSelectTeamDance.SetBtnGreeting(_isEnable, _isOn);
        }
        else
        {
            isSelectExtraGreeting = false;
            uiPageSelectTeamDance.SetBtnGreeting(false, false);
        }
    }

    //Call API
    private void RefreshAPI()
    {
        // This loading indicator stays open through the whole teams-and-skills chain and is closed
        // at the end of SetUI.
        AssetLoading.LoadingDefault("Load data team...");

        Bank.ConnectAPI.RequestAPIPlayer<PlayerDataListTeam>("test_player_teams/API_Player_DataList_Team", "p1", HandlePlayerDataListTeam, HandleFail<PlayerDataListTeam>);
    }

    private void HandlePlayerDataListTeam(PlayerDataListTeam _dataList)
    {
        playerDataListTeam = _dataList.listData;

        // Reapplies the current index to the new list, so after a switch or auto-edit the same
        // team slot is shown again.
        SelectTeam(indexTeamSelect);
    }

    private void SelectTeam(int _indexSelect)
    {
        this.indexTeamSelect = _indexSelect;

        // With an empty list, dataPlayerTeam keeps its previous value and the skill chain runs on
        // that value.
        if(playerDataListTeam.Count > 0)
        {
            this.dataPlayerTeam = playerDataListTeam[indexTeamSelect];
        }

        // Every team change reloads skills, and that load ends by rebuilding the whole UI in
        // SetUI.
        LoadSkill();
    }

    /// <summary>
    /// Builds the team box and the card list from dataPlayerTeam and the level's colour bonuses,
    /// then opens the page.
    /// </summary>
    private void SetUI()
    {
        dataUI._RPoint = dataSongLevel.redBonus;
        dataUI._BPoint = dataSongLevel.blueBonus;
        dataUI._GPoint = dataSongLevel.greenBonus;
        dataUI._maxNote = dataSongLevel.GetMaxColorScore;

        dataUI._DifficultyLv = dataSongLevel.indexLevel;
        dataUI._strNameAlbum = dataSongPlay.dataSong.nameSong.Get;
        var realPoint = dataPlayerTeam.GetPowerRealPointTeam(dataSongLevel.redBonus, dataSongLevel.blueBonus, dataSongLevel.greenBonus);
        // The three colour scores are each multiplied by the team's real point, summed, scaled by
        // 0.9 and truncated. For example, scores 100, 50 and 50 with a real point of 2 give (200 +
        // 100 + 100) × 0.9 = 360.
        dataUI._bonusScore = (int)((((dataSongLevel.GetRedScore * realPoint) + (dataSongLevel.GetBlueScore * realPoint) + (dataSongLevel.GetGreenScore * realPoint)) * 0.9f));
        var totalPointPower = dataPlayerTeam.GetPowerTeam(dataSongLevel.redBonus, dataSongLevel.blueBonus, dataSongLevel.greenBonus);
        // _CurrentTeam is one-based for display: index 0 shows as team 1.
        dataUI.dataUiBoxTeamInit = new UIBoxTeam.Data()
        {
            _RPoint = totalPointPower,
            _CurrentTeam = indexTeamSelect + 1,
            _maxTeam = playerDataListTeam.Count,
            _Mental = dataPlayerTeam.GetHpPointTeam,
            _strTeamName = dataPlayerTeam.nameTeam
        };

        // Removes the previous team's greeting before the check below. CheckDataCenterGreeting
        // writes the key again only when it finds a match.
        Bank.ClientData.ClearData("centerGreeting");
        isUnlockExtraGreeting = false;

        dataUI.strBonus = "x 1.5";
        dataUI.listIsBonus = new List<bool>();
        for (int i = 0; i < dataPlayerTeam.listPlayerMemberCard.Count; i++)
        {
            var item = dataPlayerTeam.listPlayerMemberCard[i];
            // The first card is the center. Its character decides whether the greeting is
            // unlocked, and its center skill text goes into the team box.
            if (i == 0) // Center Skill
            {
                isUnlockExtraGreeting = CheckDataCenterGreeting(item.GetDataCharacter.idCharacter);

                // The "#,0.##" format adds thousands separators and at most two decimals: 1234.5
                // shows as "1,234.5" and 12 shows as "12".
                if (item.GetStatCenterSkill.pointSkill > 0)
                {
                    dataUI.dataUiBoxTeamInit._strCenterSkill = item.dataMemberCard.dataCenterSkill.detailSkill.Get + " " + item.GetStatCenterSkill.pointSkill.ToString("#,0.##");
                }
                else
                {
                    dataUI.dataUiBoxTeamInit._strCenterSkill = item.dataMemberCard.dataCenterSkill.detailSkill.Get;
                }
            }

            var isBonus = item.CheckPowerBonus(dataSongLevel.redBonus, dataSongLevel.blueBonus, dataSongLevel.greenBonus);
            dataUI.listIsBonus.Add(isBonus);

            var card = new UICardMember.Data()
            {
                IdCard = item.idPlayerMemberCard,
                ColorCard = item.dataMemberCard.indexTypeColor,
                indexPassive = item.dataMemberCard.dataPassiveSkill.indexPassive,
                EnchanceCard = item.enhance,
                isLock = item.isLock,
                isTeam = item.isTeam,
                LevelCard = item.level,
                RareRityCard = item.dataMemberCard.GetIndexRarity,
                StarCard = item.star
            };

            // The thumbnail arrives asynchronously through the card's image handler, so the card
            // is added to the list before its image exists.
            Bank.ConnectTexture2D.LoadTexture2D("thumbnailCardMember", item.dataMemberCard.loadNameThumbnail, card.ImgCharCard.HandleTexture2D, HandleLoadImageFail);

            dataUI.dataUiBoxTeamInit.listCards.Add(card);
        }

        // Each rebuild resets the choice to the unlock state, which discards any earlier toggle by
        // the player.
        isSelectExtraGreeting = isUnlockExtraGreeting;
        SetEnableGreeting(is3D, isSelectExtraGreeting);

        this.uiPageSelectTeamDance.Init(this.dataUI);

        // Closes the loading indicator opened in RefreshAPI or LoadSkill, then shows the page.
        AssetLoading.CloseLoading();
        OpenPage();
    }

    /// <summary>
    /// Loads the center skill for the first card only, then the passive skills for all cards. An
    /// empty team goes straight to SetUI.
    /// </summary>
    private void LoadSkill()
    {
        AssetLoading.LoadingDefault("Load data skill...");

        if (dataPlayerTeam.listPlayerMemberCard.Count > 0)
        {
            string idCenter = dataPlayerTeam.listPlayerMemberCard[0].dataMemberCard.idCenterSkill;

            // A center card with no center skill id skips the request but still loads passives.
            if (!string.IsNullOrEmpty(idCenter))
            {
                LoadDataCenterSkill(idCenter);
            }
            else
            {
                LoadPassiveSkillTeam();
            }
        }
        else
        {
            SetUI();
        }
    }

    private void LoadDataCenterSkill(string _id)
    {
        DR_DataCenterSkill param = new DR_DataCenterSkill();
        param.idCenterSkill = _id;

        Bank.ConnectAPI.RequestAPIParam<DataCenterSkill, DR_DataCenterSkill>("test_center_skills/API_Data_CenterSkill", param, HandleDataCenterSkill, HandleFail<DataCenterSkill>);
    }

    private void HandleDataCenterSkill(DataCenterSkill _data)
    {
        // Replaces the first card's center skill with the full record, so SetUI can read its
        // detail text.
        dataPlayerTeam.listPlayerMemberCard[0].dataMemberCard.dataCenterSkill = _data.data;
        LoadPassiveSkillTeam();
    }

    /// <summary>
    /// Cursor shared by the passive-skill callbacks. HandleDataPassiveSkill writes to the card at
    /// this index, so requests must run one at a time.
    /// </summary>
    private int indexCountMemberInTeam;
    private void LoadPassiveSkillTeam()
    {
        indexCountMemberInTeam = 0;
        CheckLoadPassiveSkill();
    }

    /// <summary>
    /// Walks the cards in order. Cards without a passive id are skipped synchronously, and SetUI
    /// runs once the cursor passes the end. With three cards where only the middle one lacks an id:
    /// load card 0, skip card 1, load card 2, then SetUI.
    /// </summary>
    private void CheckLoadPassiveSkill()
    {
        if(indexCountMemberInTeam>= dataPlayerTeam.listPlayerMemberCard.Count)
        {
            SetUI();
        }
        else
        {
            string id = dataPlayerTeam.listPlayerMemberCard[this.indexCountMemberInTeam].dataMemberCard.idPassiveSkill;
            if (!string.IsNullOrEmpty(id))
            {
                LoadDataPassiveSkill(id);
            }
            else
            {
                indexCountMemberInTeam++;
                CheckLoadPassiveSkill();
            }
        }
    }

    private void LoadDataPassiveSkill(string _id)
    {
        DR_DataPassiveSkill param = new DR_DataPassiveSkill();
        param.idPassiveSkill = _id;

        Bank.ConnectAPI.RequestAPIParam<DataPassiveSkill, DR_DataPassiveSkill>("test_passive_skills/API_Data_PassiveSkill", param, HandleDataPassiveSkill, HandleFail<DataPassiveSkill>);
    }

    private void HandleDataPassiveSkill(DataPassiveSkill _data)
    {
        // Stores the result on the card at the cursor, then advances the cursor to request the
        // next card.
        dataPlayerTeam.listPlayerMemberCard[indexCountMemberInTeam].dataMemberCard.dataPassiveSkill = _data.data;
        indexCountMemberInTeam++;
        CheckLoadPassiveSkill();
    }

    /// <summary>
    /// Linear search by character id. The first match is stored under "centerGreeting" and true is
    /// returned. With no match, the store is left untouched and false is returned.
    /// </summary>
    private bool CheckDataCenterGreeting(string _idCharacter)
    {
        bool isResult = false;

        for (int i = 0; i < listDataCenterGreeting.Count; i++)
        {
            if (listDataCenterGreeting[i].idCharacter == _idCharacter)
            {
                Bank.ClientData.SetData("centerGreeting", listDataCenterGreeting[i]);
                isResult = true;
                break;
            }
        }

        return isResult;
    }

    private void HandleLoadImageFail(string _fail)
    {
        // Image failures are only logged, and the card keeps no thumbnail.
        print("HandleLoadImageFail" + _fail);
    }
    #endregion

    #region Season_Mode
    /// <summary>
    /// Prepares the client store for the member popup: the team, the tapped card if its id is
    /// found, the page type and the team id.
    /// </summary>
    public void OnClickCard(string cardId)
    {
        SoundControlScript.PlaySound("clickcard", false, -1);
        this.cardIdSelected = cardId;
        Bank.ClientData.SetData("chooseTeam", dataPlayerTeam);
        // Cleared before the search, so an id that matches no card leaves no stale chosen card
        // behind.
        Bank.ClientData.ClearData("chooseCard");
        foreach (var item in this.dataPlayerTeam.listPlayerMemberCard)
        {
            if (item.idPlayerMemberCard == cardId)
            {
                Bank.ClientData.SetData("chooseCard", item);
                break;
            }
        }

        Bank.ClientData.SetData("pageType", "dance");
        Bank.ClientData.SetData("teamId", dataPlayerTeam.idPlayerTeam);
        CallPopupPage(OrderPages.EPage.PopUpSelectMember, HandleClosePopupSelectMember);
    }

    /// <summary>
    /// A cancel does nothing. A confirm either switches directly or asks for swap confirmation,
    /// depending on whether a card was tapped.
    /// </summary>
    public void HandleClosePopupSelectMember(bool confirm)
    {
        if (!confirm)
        {
            return;
        }

        isAutoTeam = false;

        // With no tapped card, the switch API is called with an empty in-team id, using the card
        // the popup stored under "playerMemberCardSelected" and the team id stored under "teamId".
        if (cardIdSelected == "")
        {
            AssetLoading.LoadingDefault("Switching member...");

            DataActionSwitchMemberTeam param = new DataActionSwitchMemberTeam()
            {
                idMemberInStore = Bank.ClientData.GetData("playerMemberCardSelected", new DataPlayerMemberCard()).idPlayerMemberCard,
                idMemberInTeam = "",
                idTeamSwitch = Bank.ClientData.GetData("teamId", "")
            };

            Bank.ConnectAPI.RequestAPIAction<DataActionSwitchMemberTeam>("test_player_teams/API_Action_Switch_Member_Team", "p1", param, HandleClosePopupSwitchMemberConfirm, HandleFail<DataActionSwitchMemberTeam>);
        }
        else
        {
            CallPopupPage(OrderPages.EPage.PopupSwitchMember, HandleClosePopupSwitchMemberConfirm);
        }
    }

    public void HandleClosePopupSwitchMemberConfirm(bool confirm)
    {
        // Closes the loading shown by the direct switch path or by the popup's confirm.
        AssetLoading.CloseLoading();

        // Confirm reloads all teams from the server. Cancel reselects the current team, which
        // reloads its skills and rebuilds the UI.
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
    public void TheaterBtn()
    {
        SoundControlScript.PlaySound("pressbtn", false, -1);
        // The chosen theater page is saved along with the settings, because ClosePage is
        // overridden below.
        ClosePage(OrderPages.EPage.PageTheater, OrderPages.EScene.Design);
    }
    #endregion

    #region Pressbtn
    /// <summary>
    /// The popup's close handler refreshes both coupon icons from the client store.
    /// </summary>
    public void OnClickItemBtn()
    {
        SoundControlScript.PlaySound("pressbtn", false, -1);
        CallPopupPage(OrderPages.EPage.PopupUseCoupon, HandleClosePopupUseCoupon);
    }

    /// <summary>
    /// Reads the coupons the popup left in the client store. An empty item id shows the unused
    /// state, and any other id loads the item thumbnail.
    /// </summary>
    private void HandleClosePopupUseCoupon(bool confirm)
    {
        dataItemCouponExp = Bank.ClientData.GetData("dataItemCouponExp", new DataItem());
        dataItemCouponCoin = Bank.ClientData.GetData("dataItemCouponCoin", new DataItem());

        if (string.IsNullOrEmpty(dataItemCouponExp.idItem))
        {
            uiPageSelectTeamDance.SetUnUseCuponExp();
        }
        else
        {
            Bank.ConnectTexture2D.LoadTexture2D("thumbnailItem", dataItemCouponExp.loadNameThumbnail, uiPageSelectTeamDance.SetImageCuponExp, HandleFail);
        }

        if (string.IsNullOrEmpty(dataItemCouponCoin.idItem))
        {
            uiPageSelectTeamDance.SetUnUseCuponCoin();
        }
        else
        {
            Bank.ConnectTexture2D.LoadTexture2D("thumbnailItem", dataItemCouponCoin.loadNameThumbnail, uiPageSelectTeamDance.SetImageCuponCoin, HandleFail);
        }
    }

    /// <summary>
    /// Play gate, in this order: an empty team stops silently; over the card limit blocks, except
    /// in MV level 4; a challenge id triggers a server condition check; otherwise the check counts
    /// as passed.
    /// </summary>
    public void OnClickLiveBtn()
    {
        SoundControlScript.PlaySound("pressbtn", false, -1);
        if (dataPlayerTeam.listPlayerMemberCard.Count <= 0)
        {
            return;
        }

        // The comparison is strict, so holding exactly limitCard cards is allowed.
        if (dataPlayer.currentCard > dataPlayer.limitCard)
        {
            if (dataSongLevel.indexLevel != 4)
            {
                Bank.ClientData.SetData("strMessage", langWaningLimitCard.Get);
                Bank.ClientData.SetData("indexTypeMessage", 1);
                CallPopupPage(OrderPages.EPage.PopupMessageBox, HandleClosePopUp);
                return;
            }
        }

        if (string.IsNullOrEmpty(dataCondition.idConditionChallenge))
        {
            HandleActionCheckCondition(true);
        }
        else 
        {
            ActionCondition();
        }        
    }

    /// <summary>
    /// The server decides whether the current team meets the challenge condition and answers
    /// through HandleActionCheckCondition.
    /// </summary>
    private void ActionCondition()
    {
        AssetLoading.LoadingDefault("Checking condition team...");

        DataActionCheckConditionChallenge param = new DataActionCheckConditionChallenge()
        {
            idConditionChallenge = dataCondition.idConditionChallenge,
            idPlayerTeam = dataPlayerTeam.idPlayerTeam
        };

        Bank.ConnectAPI.RequestAPIAction<DataActionCheckConditionChallenge>("test_player_teams/API_Action_Check_Condition_Challenge", "p1", param, HandleActionCheckCondition, HandleFail<DataActionCheckConditionChallenge>);
    }

    private void HandleActionCheckCondition(bool _isComplete)
    {
        // Closes the check's loading indicator. When there is no challenge, this method is called
        // directly without one.
        AssetLoading.CloseLoading();

        if (_isComplete)
        {
            // MV level 4 skips energy and coupon use and goes straight to the stage.
            if(dataSongLevel.indexLevel != 4)
            {
                ActionUseEnergyPlay();
            }
            else
            {
                GotoDance();
            }
        }
        else
        {
            Bank.ClientData.SetData("strMessage", langWaningCondition.Get);
            Bank.ClientData.SetData("indexTypeMessage", 1);
            CallPopupPage(OrderPages.EPage.PopupMessageBox, HandleClosePopUp);
        }
    }

    private void ActionUseEnergyPlay()
    {
        AssetLoading.LoadingDefault("Checking use energy...");

        DataActionUseEnergyPlay param = new DataActionUseEnergyPlay()
        {
            idSongLevel = dataSongLevel.idSongLevel
        };

        Bank.ConnectAPI.RequestAPIAction <DataActionUseEnergyPlay>("test_players/API_Action_Use_Energy_Play", "p1", param, HandleLiveDance, HandleFail<DataActionUseEnergyPlay>);
    }

    /// <summary>
    /// Coupons are spent only after the energy request succeeds. Either coupon alone sends the
    /// request, with the other id left empty.
    /// </summary>
    private void HandleLiveDance(bool success)
    {
        AssetLoading.CloseLoading();

        if (success)
        {
            if (!string.IsNullOrEmpty(dataItemCouponExp.idItem) || !string.IsNullOrEmpty(dataItemCouponCoin.idItem))
            {
                AssetLoading.LoadingDefault("Checking use coupon...");

                DataActionUseItemCoupon param = new DataActionUseItemCoupon();
                param.idItemCouponExp = dataItemCouponExp.idItem;
                param.idItemCouponCoin = dataItemCouponCoin.idItem;

                Bank.ConnectAPI.RequestAPIAction<DataActionUseItemCoupon>("test_player_items/API_Action_Use_Item_Coupon", "p1", param, HandleActionUseItemCoupon, HandleFail<DataActionUseItemCoupon>);
            }
            else
            {
                GotoDance();
            }
        }
        else
        {
            Bank.ClientData.SetData("strMessage", "Energy not enough.");
            Bank.ClientData.SetData("indexTypeMessage", 1);
            CallPopupPage(OrderPages.EPage.PopupMessageBox, HandleClosePopUp);
        }
    }

    private void HandleActionUseItemCoupon(bool _isSuccess)
    {
        AssetLoading.CloseLoading();

        // On failure the page stays open and shows no message.
        if (_isSuccess)
        {
            GotoDance();
        }
    }

    public override void BackPageMenu()
    {
        // Resets the coupon selection flags before leaving, along with the stored coupons.
        Bank.ClientData.SetData("isExpSelect", false);
        Bank.ClientData.SetData("isCoinsSelect", false);

        ClearDataCoupon();
        base.BackPageMenu();
    }

    private void GotoDance()
    {
        // Clears the stored coupons so the next visit starts with none. The local fields keep
        // their values until the next popup close or Init.
        ClearDataCoupon();
        ClosePage(OrderPages.EPage.PagePreviewStage, OrderPages.EScene.GamePlay);
    }

    private void ClearDataCoupon()
    {
        Bank.ClientData.SetData("dataItemCouponExp", new DataItem());
        Bank.ClientData.SetData("dataItemCouponCoin", new DataItem());
    }

    /// <summary>
    /// Every exit from this page passes through here, so the 3D, greeting and team choices are
    /// always saved for the following pages.
    /// </summary>
    public override void ClosePage(OrderPages.EPage _page = OrderPages.EPage.None, OrderPages.EScene _scene = OrderPages.EScene.None, float _timeSwitchUI = 0.4F, bool _isUpdateBack = false)
    {
        Bank.ClientData.SetData("is3D", is3D);
        Bank.ClientData.SetData("isSelectExtraGreeting", isSelectExtraGreeting);
        // A team with no cards does not overwrite the stored index.
        if (dataPlayerTeam.listPlayerMemberCard.Count > 0)
        {
            Bank.ClientData.SetData("indexTeamSelect", indexTeamSelect);
        }

        // Stores the current team through the keyless SetData overload.
        Bank.ClientData.SetData(dataPlayerTeam);

        base.ClosePage(_page, _scene, _timeSwitchUI);
    }

    /// <summary>
    /// Message popups need no follow-up action.
    /// </summary>
    private void HandleClosePopUp(bool _isconfirm)
    {
    }

    #endregion Pressbtn

    #region Press AutoEdit_Btn
    /// <summary>
    /// Asks the server to auto-fill the current team. isAutoTeam blocks further presses until the
    /// team changes or a switch is confirmed.
    /// </summary>
    public void OnClickAutoEditBtn()
    {
        if (isAutoTeam)
        {
            return;
        }

        AssetLoading.LoadingDefault("Auto edit...");
        
        SoundControlScript.PlaySound("pressbtn", false, -1);
        this.isAutoTeam = true;
        DataActionAutoTeam param = new DataActionAutoTeam()
        {
            idPlayerTeam = dataPlayerTeam.idPlayerTeam
        };

        Bank.ConnectAPI.RequestAPIAction<DataActionAutoTeam>("test_player_teams/API_Action_Auto_Team", "p1", param, HandleAutoTeam, HandleFail<DataActionAutoTeam>);
    }

    private void HandleAutoTeam(bool _isSuccess)
    {
        AssetLoading.CloseLoading();

        // On success, teams are reloaded and the same slot is reselected.
        if (_isSuccess)
        {
            RefreshAPI();
        }
    }
    #endregion

    #region RightLeft_Btn
    public void OnClickRightTeam()
    {
        isAutoTeam = false;

        SoundControlScript.PlaySound("nextteam", false, -1);
        Debug.Log("OnClickRightTeam");
        // Pending texture requests are cancelled before the next team's thumbnails start loading.
        Bank.ConnectTexture2D.CancelAssetRequest("", "");
        // Wraps around: with 3 teams, index 2 moves to 0.
        if (this.indexTeamSelect + 1 >= playerDataListTeam.Count)
        {
            this.indexTeamSelect = 0;
        }
        else
        {
            this.indexTeamSelect++;
        }

        SelectTeam(indexTeamSelect);
    }

    public void OnClickLeftTeam()
    {
        isAutoTeam = false;

        SoundControlScript.PlaySound("nextteam", false, -1);
        Debug.Log("OnClickLeftTeam");
        Bank.ConnectTexture2D.CancelAssetRequest("", "");
        // Wraps around: index 0 moves to the last team, Count − 1.
        if (this.indexTeamSelect - 1 < 0)
        {
            this.indexTeamSelect = playerDataListTeam.Count - 1;
        }
        else
        {
            this.indexTeamSelect--;

        }
        SelectTeam(indexTeamSelect);
    }

    #endregion

    #region Use3D_Btn
    /// <summary>
    /// Flips 3D even when the button is disabled. The greeting button follows the new state, so
    /// turning 3D off also clears the greeting choice.
    /// </summary>
    public void HandleOnClickBtn3D()
    {
        SoundControlScript.PlaySound("selectsetting", false, -1);

        if (is3D)
        {
            is3D = false;
        }
        else
        {
            is3D = true;
        }
        SetEnable3D(isEnableBtn3D, is3D);
        SetEnableGreeting(is3D, isSelectExtraGreeting);
    }

    public void HandleOnClickGreeting()
    {
        SoundControlScript.PlaySound("selectsetting", false, -1);

        // The greeting toggles only when the center character has one. Otherwise the press only
        // plays a sound.
        if (isUnlockExtraGreeting)
        {
            if (isSelectExtraGreeting)
            {
                isSelectExtraGreeting = false;
            }
            else
            {
                isSelectExtraGreeting = true;
            }

            SetEnableGreeting(is3D, isSelectExtraGreeting);
        }
    }
    #endregion

    /// <summary>
    /// Used for coupon thumbnail failures; it only logs the error.
    /// </summary>
    public void HandleFail(string error)
    {
        Debug.Log(error);
    }
}
