/*
 * Drives challenge lives from the lobby using the same handler calls a user's taps make, and
 * checks both the host's shown text and what ClientData and the player API hold afterwards. The
 * first test is refused by one challenge's card condition, then plays another with one timed tap
 * and follows its saved score through the result pages back to the challenge list. The second
 * plays the whole chart through PlayWell and checks the cleared challenge's ranking and one-time
 * rewards.
 */
using System.Linq;
using Bank;
using DataStruct;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>A challenge run from the lobby: the challenge page, the team checked against the
/// challenge's condition, the live, preview and play, the results and back to the challenges.</summary>
public class ChallengeTests : GameTest
{
    /// <summary>
    /// The player record as ClientData holds it; each access reads it again, so the reward test can
    /// compare a value taken before collecting with one read after.
    /// </summary>
    static DataPlayer Player => ClientData.GetData<DataAPI.PlayerDataPlayer>("players/API_Player_Data_Player", true).data;

    [Fact]
    public void ChallengePlayFromTheLobbyIsCheckedPlayedSavedAndReturnsToTheChallenges()
    {
        ToLobby();
        // Closes the popup the first run leaves open in the lobby before the challenge button is
        // used.
        Run("call PopupMessage OnClickConfirm");
        Assert.Contains("page PageSelectChallenge", Run("call PageLobby HandleOnClickChallenge"));
        // Red Festival wants a red card; Nara's card is blue.
        Run("call UIPageEvent HandleSelectSong 0 sp1");
        Assert.Contains("Teams do not meet the condition.", Run("call UIPage_SelectTeamDance HandleOnclickLiveBtn"));
        Run("call PopupMessage OnClickConfirm");
        Assert.Contains("page PageSelectChallenge", Run("call BackPage HandleBackPage"));

        // Rookie Cup takes N cards only.
        Run("call UIPageEvent HandleSelectAlbum ch2", "call UIPageEvent HandleSelectSong 0 sp2");
        Assert.Contains("page PagePreviewStage", Run("call PageSelectTeamDance HandleOnClickBtn3D", "call UIPage_SelectTeamDance HandleOnclickLiveBtn"));
        // The chart's first note, in lane 3, tapped on the hit line.
        Assert.True(Engine.RunUntil(() => Object.FindObjectsOfType<MovetoPointA>().Any(m => m.isActive && m.laneNote == 3
            && m.timeNote >= Object.FindObjectOfType<TestScript>().delayMove), 15));
        // The wait above ends once a lane 3 note has reached delayMove; a press and a release on
        // that lane then make a single tap.
        Command("call UIGamePlay SendHandleDown 3");
        Command("call UIGamePlay SebdHandleExit 3");
        Assert.True(Engine.RunUntil(() => host.Show().Contains("page PageResultScene"), 20));
        Engine.Run(2);
        Assert.Contains("txtRanking: Ranking : 4", host.Show());     // below the other three players
        // The play's total as kept after the live; above 1 shows the tap counted, and the same
        // value must be the saved challenge score.
        int score = ClientData.GetData(new GamePlayScore.DataScorePlay()).TotalScore;
        Assert.True(score > 1);
        DataPlayerChallenge saved = null;
        // Single fails unless the player has exactly one saved challenge, the one just played.
        ConnectAPI.RequestAPIPlayer<DataAPI.PlayerDataListChallenge>("test_player_challenges/API_Player_DataList_Challenge", "p1", d => saved = d.listData.Single());
        Assert.Equal(("ch2", score), (saved.idChallenge, saved.scoreChallenge));

        Run("call UIPageResultScene OnClickOkDown");
        // Seeding before the result user page makes the random values the following pages draw the
        // same on every run.
        Random.InitState(1);
        Run("call UIPageResultUser OnClickOkDown");
        Engine.Run(18);
        Assert.Contains("page PageSelectChallenge", Run("call UIPageResultExpTeam OnClickOkDown"));
        // ToString("n0") groups the thousands, so a score of 2531 reads "2,531", as the challenge
        // page shows it.
        Assert.Contains("txtScore: " + score.ToString("n0"), Run("call UIPageEvent HandleSelectAlbum ch2"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AGoodPlayClearsTheChallengeWhoseRewardsAreCollectedOnceAndWhoseRankingHoldsThePlayersPlace()
    {
        ToLobby();
        Run("call PopupMessage OnClickConfirm");
        Run("call PageLobby HandleOnClickChallenge");
        Run("call UIPageEvent HandleSelectAlbum ch2", "call UIPageEvent HandleSelectSong 0 sp2");
        Run("call PageSelectTeamDance HandleOnClickBtn3D", "call UIPage_SelectTeamDance HandleOnclickLiveBtn");
        // Takes every note of the loaded chart, which gives the fixed total of 2,531 checked
        // below.
        PlayWell();
        Assert.True(Engine.RunUntil(() => host.Show().Contains("page PageResultScene"), 20));
        Run("call UIPageResultScene OnClickOkDown");
        Random.InitState(1);
        Run("call UIPageResultUser OnClickOkDown");
        Engine.Run(18);
        Run("call UIPageResultExpTeam OnClickOkDown");
        Assert.Contains("txtScore: 2,531", Run("call UIPageEvent HandleSelectAlbum ch2"));
        Assert.True(Object.FindObjectOfType<UISelectSongEvent>().btnGetRewards.gameObject.activeSelf);

        // 2,531 of a good play: below Aoi's 4,600, above Kenta's 2,300 and Sora's 1,100.
        string shown = Run("call UIPageEvent HandleSelectRanking");
        Assert.Contains("txtRanking: Ranking : 2", shown);
        Assert.Equal(new[] { "Aoi", "Mali", "Kenta", "Sora" }, shown.Split('\n').Where(l => l.Contains("txtname: ")).Select(l => l.Split(": ")[1]));
        Run("call BackPage HandleBackPage");
        Assert.Contains("textRank: 2  -  10", Run("call UIPageEvent HandleClickReward"));
        Run("call BackPage HandleBackPage");
        // The clear's 3,000 coins and the 100 diamonds of places 2 to 10, once.
        DataPlayer player = Player;
        Assert.Contains("popup PopupGetItem", Run("call UIPageEvent HandleClickGetRewards"));
        Assert.Equal((player.coin + 3000, player.diamond + 100), (Player.coin, Player.diamond));
        Run("call UIGetItem HandleOnClickOK");
        // A second press opens no popup, and the balances below stay at a single grant.
        Assert.DoesNotContain("popup", Run("call UIPageEvent HandleClickGetRewards"));
        Assert.Equal((player.coin + 3000, player.diamond + 100), (Player.coin, Player.diamond));
    }
}
