/*
 * Walks the first run from the login page to the lobby through page calls, checking the page or
 * popup shown at each step and the token kept in PlayerPrefs. host.Boot restarts the game so a
 * kept token can be tested on the next start, and host.Dispose makes the download requests fail.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The first run, from sign-in to the lobby.</summary>
public class StartTests : GameTest
{
    [Fact]
    public void GuestSignsInAndTheTokenSignsInOnTheNextStart()
    {
        Assert.Contains("page PageLogin", host.Show());
        Assert.Contains("popup PopupLanguage", SignInAsGuest());
        string token = PlayerPrefs.GetString("tokenId");
        Assert.False(string.IsNullOrEmpty(token));

        host.Boot();
        // With a token kept, start skips the guest choice and shows a message box, and the token
        // is unchanged.
        Assert.Contains("txtMessageBox", Run("call UIPageLogin HandleClickToStart"));
        Assert.Equal(token, PlayerPrefs.GetString("tokenId"));
    }

    [Fact]
    public void DecliningTheDownloadGoesBackToPageLogin()
    {
        Run("call UIPageLogin HandleClickToStart", "call UIPageLogin HandleClickGuest");
        // Cancelling the download prompt returns to the login page without opening the asset
        // loading page.
        string shown = Run("call PopupMessage OnClickCancel");
        Assert.Contains("page PageLogin", shown);
        Assert.DoesNotContain("PageLoadAsset", shown);
    }

    [Fact]
    public void FailedDownloadShowsTheWarningWhoseCancelLogsOut()
    {
        Run("call UIPageLogin HandleClickToStart", "call UIPageLogin HandleClickGuest");
        host.Dispose();
        Assert.Contains("warning: Connection fail", Run("call PopupMessage OnClickConfirm"));
        // Retry fails again while the connection is gone, and the warning stays.
        Assert.Contains("warning: Connection fail", Run("call WarningMessage OnClickRetry"));
        string shown = Run("call WarningMessage OnClickCancel");
        Assert.Contains("page PageLogin", shown);
        Assert.DoesNotContain("warning", shown);
        // Cancelling logs out, which leaves tokenId empty.
        Assert.Equal("", PlayerPrefs.GetString("tokenId"));
    }

    [Fact]
    public void ProducerNameIsRefusedWhenEmptyOrAnotherPlayersAndKeptWhenFree()
    {
        SignInAsGuest();
        Assert.Contains("page PageCreateProducerName", Run("call UIPopupLanguage HandleSelectEN", "call UIPopupLanguage HandleOnClickConfirm"));
        // Confirming with no name stays on the page; a taken name shows a warning; a free name
        // moves to member selection.
        Assert.Contains("page PageCreateProducerName", Run("call UICreateProducerName HanedleClickConfirm"));
        string shown = Run("call InputField set_text Aoi", "call UICreateProducerName HanedleClickConfirm");
        Assert.Contains("page PageCreateProducerName", shown);
        Assert.Contains("txtWarning: already has this player name", shown);
        Assert.Contains("page PageSelectStartMember", Run("call InputField set_text Mali", "call UICreateProducerName HanedleClickConfirm"));
    }

    [Fact]
    public void StartingMemberIsChosenAndTheLobbyOpens()
    {
        SignInAsGuest();
        Run("call UIPopupLanguage HandleSelectEN", "call UIPopupLanguage HandleOnClickConfirm");
        Run("call InputField set_text Mali", "call UICreateProducerName HanedleClickConfirm");
        Assert.Contains("txtNameMember: Nara", Run("call UIPageSelectStartMember HandleSelectCard mc02"));
        Assert.Contains("popup PopUpConfirmSelectMember", Run("call UIPageSelectStartMember OnConfirm"));
        Assert.Contains("popup PopUpDialog", Run("call UIPopupConfirmSelectMember HandleOnclickConfirm"));
        Run("call BoxDialog OnBoxDialogClick");
        // Four seconds of frames let the Main scene load and the lobby open.
        Engine.Run(4);
        string shown = host.Show();
        Assert.Contains("scene: Main", shown);
        Assert.Contains("page PageLobby", shown);
    }

    [Fact]
    public void TheFirstRunFindsEveryPictureItShows()
    {
        // Only log lines written after this count are checked, so no request for a picture during
        // the first run returns 404.
        int from = Debug.Lines.Count;
        Assert.Contains("popup PageLoginReward", ToLobby(true));
        Assert.DoesNotContain(Debug.Lines.Skip(from), l => l.Contains("404"));
    }
}
