/*
 * Checks the lobby, its Design page and the Other menu by driving handlers from a fresh lobby.
 * Get, Claim and Buy send player API requests directly to set up rewards, cards and balances
 * without going through the pages, and Player reads the player record through Get. Tests check the
 * shown text, the stored player record after an action, the lobby model's animator and mouth
 * state, the lobby music's playback time, and what settings and logout leave in saved data.
 */
using System.Linq;
using Bank;
using UnityEngine;
using Xunit;

/// <summary>The lobby, its customising (Design scene) and the Other menu's pages.</summary>
public class LobbyTests : GameTest
{
    /// <summary>
    /// Returns what the request's callback gave for player p1, or null if the callback has not run
    /// by the time the call returns.
    /// </summary>
    static T Get<T>(string _api) where T : class
    {
        T got = null;
        ConnectAPI.RequestAPIPlayer<T>(_api, "p1", d => got = d);
        return got;
    }

    /// <summary>
    /// Read through the player API on each access, so it shows what the last action stored.
    /// </summary>
    static DataStruct.DataPlayer Player => Get<DataAPI.PlayerDataPlayer>("test_players/API_Player_Data_Player").data;

    /// <summary>What the claim-code page sends: the code's rewards go to the player.</summary>
    static void Claim(string _code)
    {
        DataAPI.DataListItemReward got = null;
        ConnectAPI.RequestAPIParamPlayer<DataAPI.DataListItemReward, DataAPI.DR_ActionClaimCode>("test_players/API_Player_Action_ClaimCode", "p1",
            new DataAPI.DR_ActionClaimCode { codeClaim = _code }, d => got = d);
        // A code that gives nothing leaves an empty list and fails the test here.
        Assert.NotEmpty(got.listData);
    }

    /// <summary>What the shop sends for a deal.</summary>
    static void Buy(string _api, string _deal)
    {
        bool? done = null;
        ConnectAPI.RequestAPIAction("test_item_deals/" + _api, "p1", new DataAPI.DataActionBuyItem { idItemDeal = _deal }, ok => done = ok);
        // done stays null if the callback never runs; Assert.True fails on null just as on false,
        // with the API name as its message.
        Assert.True(done, _api);
    }

    [Fact]
    public void LobbyShowsBadgesPromotionsAndTheMembersEmotionsAndVoices()
    {
        // The first run ends with the first album's unlock message on top of the lobby.
        Assert.Contains("Congratulations. You have received new album.", ToLobby());
        Claim("NARA");
        // Closing the message shows the lobby's badges and news line, with the claimed code's
        // rewards already stored.
        string shown = Run("call PopupMessage OnClickConfirm");
        Assert.Contains("tnoticeQuest: 0/3", shown);
        Assert.Contains("tnoticeGift: 2", shown);
        Assert.Contains("tnoticeInbox: 2", shown);
        Assert.Contains("tNewsFeed: Summer Festival  :  SR and SSR rates up!", shown);
        Assert.Single(Object.FindObjectsOfType<UIPageLobbyPromotion>());
        Assert.Contains("txtName: Wave", Run("call UIPageLobby _OnClickEmotion"));
        Assert.Contains("txtName: Hello line", Run("call UIPageLobby _OnClickVoice"));
        EmoteCharacter nara = Object.FindObjectOfType<EmoteCharacter>();
        Assert.Equal("nara_uniform(Clone)", nara.name);
        // Playing voice vo2 puts the model's mouth on a talking key one second in and back on
        // No_Talk two seconds later.
        Command("call UIListCollection HandleOnclickCollection vo2");
        Engine.Run(1);
        Assert.Contains(nara.CurrentMouthKey, new[] { Character.Animate.MouthAnimateKey.Talk, Character.Animate.MouthAnimateKey.SmileTalk });
        Engine.Run(2);
        Assert.Equal(Character.Animate.MouthAnimateKey.No_Talk, nara.CurrentMouthKey);
        Assert.Contains("scene: Gacha", Run("call UIPageLobbyPromotion _HandleOnClickNews"));
    }

    [Fact]
    public void TabsTopBarAndBackBarMoveBetweenPagesAndScenes()
    {
        ToLobby();
        Assert.Contains("page PageOther", Run("call BottomBarMenu HandleClickBtnOther"));
        Assert.Contains("page PageProfile", Run("call UIPageOther HandleOnButtonProfileClick"));
        Assert.Contains("page PageOther", Run("call UIBackPage HandleBack"));
        Assert.Contains("page PageLobby", Run("call BottomBarMenu HandleClickBtnLobby"));
        // Confirming the diamond top bar's question changes the scene to Gacha.
        Assert.Contains("Do you want to go to Shop to add more diamonds?", Run("call UITopBarMenu _OnClickDiamond"));
        Assert.Contains("scene: Gacha", Run("call PopupMessage OnClickConfirm"));
    }

    [Fact]
    public void MemberAndCostumeChangedInDesignAreSavedOnClose()
    {
        ToLobby();
        Claim("LUMI"); // Rin's Summer Festival card
        Assert.Contains("selectCharacterName: Nara", Run("call UIPageLobby _OnClickDress"));
        Assert.Contains("memberName: Rin", Run("call UIPageSetUpLobby _HandleOnClickAlphaCharacter"));
        Assert.Contains("selectCharacterName: Rin", Run("call UIPopupLobbySelectMember _HandleOnclickMemberSlot c4"));
        // Choosing member c4 changes only the page: the stored character stays c2 until the page
        // is closed.
        Assert.Equal("c2", Player.idCharacter);
        Run("call UIBackPage HandleBack");
        Engine.Run(2);
        Assert.Contains("page PageLobby", host.Show());
        Assert.Equal("cos3", Player.idCardCostume);
        Assert.Equal("rin_summer", Player.nameAssetModelLobby);
        // Closing the page stores the costume and model and leaves a single lobby model, the new
        // one.
        Assert.Equal("rin_summer(Clone)", Object.FindObjectsOfType<EmoteCharacter>().Single().name);
    }

    [Fact]
    public void DesignsMemberPopupCountsEachMembersOwnedVoicesEmotionsAndPoses()
    {
        ToLobby();
        Run("call PopupMessage OnClickConfirm"); // the first album's unlock
        ClaimCode("NARA");
        Run("call UIPageLobby _OnClickDress");
        // NARA gives Nara a voice and an emotion; voices, emotions and poses in that order.
        Assert.Contains("memberName: Nara\n  txtAssets0: 1\n  txtAssets1: 1\n  txtAssets2: -", Run("call UIPageSetUpLobby _HandleOnClickAlphaCharacter"));
    }

    [Fact]
    public void LockedBackgroundIsBoughtWithDiamondsOnlyWhenEnoughAndThenSelected()
    {
        ToLobby();
        // Of the 3,000 diamonds a new player starts with, 100 are left.
        for (int i = 0; i < 29; i++) Buy("API_Action_Buy_Coin", "d_coin3"); // 2,900 diamonds spent
        Run("call UIPageLobby _OnClickDress");
        Assert.Contains("tUnLockPrice: 80", Run("call UIPageSetUpLobby _HandleOnClickAlphaBackground"));
        // A tap on a locked tile's lock asks to buy it (bg1, then bg2); on an owned tile, selects it.
        Run("call BackGroundSlot(Clone):Button#1 OnPointerClick");
        // The purchase popup shows 50 diamonds left after buying bg1; Player.diamond matches once
        // it is confirmed.
        Assert.Contains("tLeftDiamond: 50", Run("call lockImg:Button#0 OnPointerClick"));
        Run("call UIPopupConfirmPurchase _HandleOnClickConfirm");
        // With 50 left, a tap on the next lock (bg2) opens no purchase popup.
        Assert.DoesNotContain("PopupConfirmPurchase", Run("call lockImg:Button#0 OnPointerClick"));
        Assert.Equal(50, Player.diamond);
        // Button#1 is now an owned tile, so a tap selects it without a popup and stores bg1.
        string shown = Run("call BackGroundSlot(Clone):Button#1 OnPointerClick");
        Assert.DoesNotContain("popup", shown);
        Assert.Contains("selectBackgroundName: City Night", shown);
        Assert.Equal("bg1", Player.idBackgroundLobby);
    }

    [Fact]
    public void DesignsLockedMemberAndCostumeTilesIgnoreATapAndOwnedOnesAnswerIt()
    {
        ToLobby();
        Claim("NARA"); // Nara's Wave emotion
        Run("call PopupMessage OnClickConfirm", "call UIPageLobby _OnClickDress");
        Run("call UIPageSetUpLobby _HandleOnClickAlphaCharacter");
        // Koa, Lumi, Nara, Rin, Sui: only Nara is owned.
        Assert.Contains("popup PopupLobbySelectMember", Run("call MemberSlot(Clone):Button#1 OnPointerClick"));
        // Button#2, a member not owned, ignores the tap, and the character stays c2.
        Assert.DoesNotContain("popup", Run("call MemberSlot(Clone):Button#2 OnPointerClick"));
        Assert.Equal("c2", Player.idCharacter);
        // Costumes: the school uniform is owned, the stage dress locked.
        Run("call ItemBox(Clone):Button#1 OnPointerClick");
        EmoteCharacter nara = GameObject.Find("nara_uniform(Clone)").GetComponent<EmoteCharacter>();
        // Mode 1 switches to the list whose first box plays the Wave emotion on the model.
        Run("call UIPageSetUpLobby _HandleOnClickMode 1");
        Command("call ItemBox(Clone):Button#0 OnPointerClick");
        Assert.True(nara.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Wave"));
    }

    [Fact]
    public void TheLobbysMusicPlaysOnThroughDesignTeamAndGacha()
    {
        // Log position taken before the lobby is reached, so the final check covers every scene
        // change of the test.
        int from = Debug.Lines.Count;
        ToLobby();
        Run("call PopupMessage OnClickConfirm"); // the first album's unlock
        AudioSource music = GameObject.Find("AudioBgNa").GetComponent<AudioSource>();
        // Each tap must leave the music playing with its time past the last reading; a restart
        // would set the time back and fail.
        float time = music.time;
        foreach (string tap in new[] { "UIPageLobby _OnClickDress", "UIBackPage HandleBack", "UIBottomBarMenu _OnClickTeam", "UIBottomBarMenu _OnClickGacha" })
        {
            Run("call " + tap);
            Assert.True(music.isPlaying && music.time > time, tap);
            time = music.time;
        }
        Assert.Contains("scene: Gacha", host.Show());
        // No log line from any of these scene changes mentions DontDestroyOnLoad.
        Assert.DoesNotContain(Debug.Lines.Skip(from), l => l.Contains("DontDestroyOnLoad"));
    }

    [Fact]
    public void OtherMenuOpensItsPagesAndLogoutReturnsToPageLogin()
    {
        ToLobby();
        Run("call BottomBarMenu HandleClickBtnOther");
        // Each entry opens its page and the back bar returns to the menu.
        foreach (string entry in new[] { "ButtonProfile PageProfile", "ButtonCollection PageCollection", "ButtonAchievement PageArchievement", "LoginReward PageLoginReward",
            "ButtonCraftItem PageCraftItem", "ButtonClaimCode PageClaimCode", "ButtonSetting PageSetting", "ButtonCredit PageCredit" })
        {
            // Each entry holds a button name and a page name; the handler is HandleOn + button +
            // Click, so HandleOnButtonCreditClick must open PageCredit.
            Assert.Contains("page " + entry.Split(' ')[1], Run("call UIPageOther HandleOn" + entry.Split(' ')[0] + "Click"));
            Assert.Contains("page PageOther", Run("call UIBackPage HandleBack"));
        }
        Assert.Contains("Do you want to log out?", Run("call UIPageOther HandleOnButtonLogoutClick"));
        string shown = Run("call PopupMessage OnClickConfirm");
        Assert.Contains("scene: Login", shown);
        Assert.Contains("page PageLogin", shown);
        // Logout clears the saved token and the stored login data.
        Assert.Equal("", PlayerPrefs.GetString("tokenId"));
        Assert.False(ClientData.IsData("dataLogin"));
    }

    [Fact]
    public void ProfileShowsTheProducerRenamesThroughTheNamePopupAndChangesTheCard()
    {
        ToLobby();
        Claim("LUMI"); // Rin's Summer Festival card, mc09
        Run("call PopupMessage OnClickConfirm"); // the first album's unlock
        Run("call BottomBarMenu HandleClickBtnOther");
        string shown = Run("call UIPageOther HandleOnButtonProfileClick");
        // p1 is the id the API helpers above request with.
        Assert.Contains("producerId [p1]", shown);
        Assert.Contains("producerBarName: Beginner Producer", shown);
        Assert.Contains("nickNames: Mali", shown);
        Assert.Contains("level: 1", shown);
        Assert.Contains("nameInput [Mali]", Run("call UIPageProfile HandleOnclickEdit"));
        // The rename goes through the same name popup as the first run and closes it on confirm.
        shown = Run("call InputField set_text Mira", "call UICreateProducerName HanedleClickConfirm");
        Assert.DoesNotContain("popup", shown);
        Assert.Contains("nickNames: Mira", shown);
        Assert.Equal("Mira", Player.namePlayer);
        Assert.Contains("popup PageCollection", Run("call UIPageProfile HandleOnclickChangeProfilePicture"));
        // Selecting mc09 in the collection popup returns to the profile and stores it as the
        // profile card.
        Assert.Contains("page PageProfile", Run("call UIPopUpCollection HandleSelect mc09"));
        Assert.Equal("mc09", Player.dataMemberCard.idMemberCard);
    }

    [Fact]
    public void SettingsAreKeptOnApplyAndDroppedOnCloseWithoutApply()
    {
        ToLobby();
        Run("call BottomBarMenu HandleClickBtnOther");
        Run("call UIPageOther HandleOnButtonSettingClick");
        Run("call UIPageSetting HandleOnClickSoundEffect 0.2", "call UIPageSetting HandleOnClickGraphic 1",
            "call UIPageSetting HandleOnClick60FPS", "call UIPageSetting HandleOnClickApply");
        // Apply stores the sound, framerate and graphic settings and applies the 60 fps target and
        // quality level 1.
        Assert.Equal(0.2f, MemoryData.LoadDataFloat("soundEffect", 0));
        Assert.Equal(1, MemoryData.LoadDataInt("framerate", 0));
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Run("call UIBackPage HandleBack");
        Run("call UIPageOther HandleOnButtonSettingClick");
        // Reopened, the page loads the stored 0.2.
        Assert.Equal(0.2f, Object.FindObjectOfType<PageSetting>().setSE);
        Run("call UIPageSetting HandleOnClickGraphic 2", "call UIPageSetting HandleOnClickSoundEffect 0.9", "call UIBackPage HandleBack");
        // Closing without Apply keeps the stored 0.2 and graphic 1 and leaves quality at 1.
        Assert.Equal(0.2f, MemoryData.LoadDataFloat("soundEffect", 0));
        Assert.Equal(1, MemoryData.LoadDataInt("graphic", 0));
        Assert.Equal(1, QualitySettings.GetQualityLevel());
    }

    [Fact]
    public void EnergyBottleFromTheTopBarRaisesEnergyAndIsUsedUp()
    {
        ToLobby();
        Run("call PopupMessage OnClickConfirm"); // the first album's unlock
        Buy("API_Action_Buy_Energy", "d_en1");
        Assert.Contains("itemNameTxt: Energy Drink S", Run("call UITopBarMenu _OnClickEnergy"));
        // One Energy Drink S raises energy from 30 to 40.
        Assert.Contains("energySumTxt: 30  >  40", Run("call ItemBarPrefab HandleOnUseClick"));
        string shown = Run("call UIPopupConfirmUseEnergy HandleOnConfirmClick");
        Assert.DoesNotContain("popup", shown);
        // Energy may go past the cap: 40 of 30.
        Assert.Contains("tCurrentEnergy: 40/30", shown);
        // Using the only bottle removes it from the energy item list.
        Assert.Empty(Get<DataAPI.PlayerDataListItem>("test_player_items/API_Player_DataList_Item_Energy").listData);
    }

    [Fact]
    public void EnergyBottlesAreUsedFromTheTopBarOfTheGachaTeamAndMemberScenes()
    {
        ToLobby();
        Run("call PopupMessage OnClickConfirm"); // the first album's unlock
        for (int i = 0; i < 3; i++) Buy("API_Action_Buy_Energy", "d_en1");
        int energy = 30;
        foreach (string scene in new[] { "Gacha UIBottomBarMenu _OnClickGacha", "ManageTeam UIBottomBarMenu _OnClickTeam", "ARMember UIPageManageTeam HandleOnClickDetailMember" })
        {
            // Each entry holds the scene name, then the class and handler that open it.
            Assert.Contains("scene: " + scene.Split(' ')[0], Run("call " + scene.Substring(scene.IndexOf(' ') + 1)));
            Assert.Contains("itemNameTxt: Energy Drink S", Run("call UITopBarMenu _OnClickEnergy"));
            Run("call ItemBarPrefab HandleOnUseClick");
            // Three bottles, one per scene: 30 becomes 40, 50 and then 60, each over the 30 cap.
            Assert.Contains("tCurrentEnergy: " + (energy += 10) + "/30", Run("call UIPopupConfirmUseEnergy HandleOnConfirmClick"));
        }
    }
}
