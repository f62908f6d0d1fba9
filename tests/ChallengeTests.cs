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
    [Fact]
    public void ChallengePlayFromTheLobbyIsCheckedPlayedSavedAndReturnsToTheChallenges()
    {
        ToLobby();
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
        Command("call UIGamePlay SendHandleDown 3");
        Command("call UIGamePlay SebdHandleExit 3");
        Assert.True(Engine.RunUntil(() => host.Show().Contains("page PageResultScene"), 20));
        Engine.Run(2);
        Assert.Contains("txtRanking: Ranking : 1", host.Show());
        int score = ClientData.GetData(new GamePlayScore.DataScorePlay()).TotalScore;
        Assert.True(score > 1);
        DataPlayerChallenge saved = null;
        ConnectAPI.RequestAPIPlayer<DataAPI.PlayerDataListChallenge>("test_player_challenges/API_Player_DataList_Challenge", "p1", d => saved = d.listData.Single());
        Assert.Equal(("ch2", score), (saved.idChallenge, saved.scoreChallenge));

        Run("call UIPageResultScene OnClickOkDown");
        Random.InitState(1);
        Run("call UIPageResultUser OnClickOkDown");
        Engine.Run(18);
        Assert.Contains("page PageSelectChallenge", Run("call UIPageResultExpTeam OnClickOkDown"));
        Assert.Contains("txtScore: " + score.ToString("n0"), Run("call UIPageEvent HandleSelectAlbum ch2"));
        Assert.Empty(Engine.Errors);
    }
}
