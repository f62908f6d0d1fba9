/*
 * Tests the theater page reached from the dance team page: the victory pose chosen there plays on
 * the lead model and is saved for the result page, and dub voices and stages are bought with
 * diamonds. ToTheater optionally claims a code through the mock server, then walks from the lobby
 * through song selection to the theater. Asserts read the player record back from ClientData.
 */
using Bank;
using UnityEngine;
using Xunit;

/// <summary>The theater (Design), opened from the team page: the lead member, the victory pose the
/// result page plays, and the dub voice and stage bought with diamonds and saved.</summary>
public class TheaterTests : GameTest
{
    static DataStruct.DataPlayer Player => ClientData.GetData<DataAPI.PlayerDataPlayer>("players/API_Player_Data_Player", true).data;

    /// <summary>The theater button of the team page for the first song; _code is claimed first.</summary>
    string ToTheater(string _code = null)
    {
        ToLobby();
        // A code must be claimed before the lobby flow starts, so that the unlock is in place when
        // the theater loads.
        if (_code != null)
        {
            DataAPI.DataListItemReward claimed = null;
            ConnectAPI.RequestAPIParamPlayer<DataAPI.DataListItemReward, DataAPI.DR_ActionClaimCode>("test_players/API_Player_Action_ClaimCode", "p1",
                new DataAPI.DR_ActionClaimCode { codeClaim = _code }, d => claimed = d);
            Assert.NotNull(claimed);
        }
        // Each navigation step is preceded by a PopupMessage confirm that clears any message left
        // blocking the page.
        Run("call PopupMessage OnClickConfirm", "call PageLobby HandleOnClickLetDance");
        Run("call PopupMessage OnClickConfirm", "call PageDance SetSelectMusic 0 sp1");
        return Run("call UIPage_SelectTeamDance HandleOnclickTeather");
    }

    [Fact]
    public void TheChosenVictoryPoseIsPlayedAndKeptForTheResult()
    {
        // Claiming THEATER makes the Jump pose available, and its tile is interactable.
        Assert.Contains("txtName: Jump", ToTheater("THEATER"));
        EmoteCharacter lead = GameObject.Find("nara_uniform(Clone)").GetComponent<EmoteCharacter>();
        Assert.True(lead.isActiveAndEnabled);
        Assert.True(Object.FindObjectOfType<ItemboxTheater>().GetComponent<UnityEngine.UI.Button>().interactable);
        Run("call ItemboxTheater(Clone):Button OnPointerClick");
        Assert.True(lead.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Jump"));
        Assert.Contains("page PageSelectTeamDance", Run("call PageTheater BackPageMenu"));
        // Leaving the theater stores the chosen pose id under the lead's key, where the result
        // page reads it.
        Assert.Equal("vp2", MemoryData.LoadDataString("nara_victory"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LockedPoseDubAndStageTilesIgnoreATap()
    {
        // No code is claimed here, so the pose tile stays locked.
        ToTheater();
        Run("call ItemboxTheater(Clone):Button OnPointerClick");
        Assert.False(GameObject.Find("nara_uniform(Clone)").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Jump"));
        Run("call UIPageTheater _HandleOnClickAlphaDub");
        // The second dub slot is locked, so a tap opens the dub popup instead of selecting it.
        Assert.Contains("popup PopupDubGameplay", Run("call DubMemberSlot(Clone):Button#1 OnPointerClick"));
        Run("call UIPopupDubGamePlay _HandleOnClickBackBtn", "call UIPageTheater _HandleOnClickAlphaStage");
        Assert.Contains("popup PopupSelectStagePlay", Run("call BackGroundSlot(Clone):Button#1 OnPointerClick"));
        // Neither locked tap changed the saved dub or stage.
        Assert.Equal(("", "st_1"), (Player.idDub, Player.idStagePlay));
    }

    [Fact]
    public void ADubVoiceIsBoughtWithDiamondsThenChosenAndSaved()
    {
        ToTheater();
        Run("call UIPageTheater _HandleOnClickAlphaDub");
        // The unlock button shows a price of 80 before the purchase is confirmed.
        Assert.Contains("txtPrice: 80", Run("call unlockBtn:Button OnPointerClick"));
        Run("call UIPopUpConfirmResource HandleOnclickConfirm");
        // Worked numbers: starting from 3,000 diamonds, buying the dub leaves 2,920.
        Assert.Equal(3000 - 80, Player.diamond);
        // Once bought, the slot is selected directly without opening a popup.
        Assert.DoesNotContain("popup", Run("call DubMemberSlot(Clone):Button#1 OnPointerClick"));
        Assert.Equal("dub_2", Player.idDub);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AStageIsBoughtWithDiamondsThenChosenAndSaved()
    {
        ToTheater();
        Run("call UIPageTheater _HandleOnClickAlphaStage");
        Assert.Contains("popup PopupConfirmPurchase", Run("call lockImg:Button OnPointerClick"));
        Run("call UIPopupConfirmPurchase _HandleOnClickConfirm");
        // The stage costs 150 diamonds, leaving 2,850 of 3,000.
        Assert.Equal(3000 - 150, Player.diamond);
        Assert.DoesNotContain("popup", Run("call BackGroundSlot(Clone):Button#1 OnPointerClick"));
        Assert.Equal("st_2", Player.idStagePlay);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AStageBeyondTheBalanceIsRefused()
    {
        ToTheater();
        DataAPI.PlayerDataPlayer player = ClientData.GetData<DataAPI.PlayerDataPlayer>("players/API_Player_Data_Player", true);
        // 100 diamonds is below the stage's 150 price; the value is written back so the theater
        // reads the lowered balance.
        player.data.diamond = 100;
        ClientData.SetData("players/API_Player_Data_Player", player, true);
        Run("call UIPageTheater _HandleOnClickAlphaStage");
        Assert.DoesNotContain("PopupConfirmPurchase", Run("call lockImg:Button OnPointerClick"));
        Assert.Equal(100, Player.diamond);
        // The second stage slot stays locked, and the balance is untouched.
        Assert.True(Object.FindObjectsOfType<BackGroundSlot>()[1].data.LockOn);
    }
}
