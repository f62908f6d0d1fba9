using System.Linq;
using Bank;
using DataStruct;
using UnityEngine;
using Xunit;
using EPage = OrderPages.EPage;
using EScene = OrderPages.EScene;

/// <summary>
/// Results after a play. One test plays a song from the lobby; the others end a play as the game
/// does: the song, level and team that song selection and the team page hand on, the score and
/// coins MainGameplay.MovetoResult stores, then the move to ResultScore that its ClosePage makes.
/// </summary>
public class ResultTests : GameTest
{
    static T Get<T>(string _api) where T : class
    {
        T got = null;
        ConnectAPI.RequestAPIPlayer<T>(_api, "p1", d => got = d);
        return got;
    }

    static void Act<T>(string _api, T _action)
    {
        bool? done = null;
        ConnectAPI.RequestAPIAction<T>(_api, "p1", _action, ok => done = ok);
        Assert.True(done, _api);
    }

    static DataPlayerAlbumPlay PlayerAlbum => Get<DataAPI.PlayerDataListAlbumPlay>("test_player_album_plays/API_Player_DataList_AlbumPlay").listData[0];
    static DataPlayer Player => Get<DataAPI.PlayerDataPlayer>("test_players/API_Player_Data_Player").data;
    static System.Collections.Generic.List<DataPlayerMemberCard> Cards => Get<DataAPI.PlayerDataListMemberCard>("test_player_member_cards/API_Player_DataList_MemberCard").listData;
    static DataPlayerTeam Team => Get<DataAPI.PlayerDataListTeam>("test_player_teams/API_Player_DataList_Team").listData[0];

    static GamePlayScore.DataScorePlay Score(int _score, int _combo)
    {
        return new GamePlayScore.DataScorePlay { fantastic = _combo, combo = _combo, TotalScore = _score, rankScore = 2, redTapScore = 20 };
    }

    /// <summary>The first song of the first album at this level, as PageDance hands it on.</summary>
    static DataSongLevel Song(int _level)
    {
        Get<DataAPI.PlayerDataCheckUnlockAlbumPlay>("test_player_album_plays/API_Player_Check_Unlock_AlbumPlay");
        DataAlbumPlay album = null;
        ConnectAPI.RequestAPI<DataAPI.DataListAlbumPlay>("test_album_plays/API_DataList_AlbumPlay", d => album = d.listData[0]);
        DataPlayerAlbumPlay player = PlayerAlbum;
        DataSongPlay song = album.listSongPlay[0];
        DataSongLevel level = song.listSongLevel.First(l => l.indexLevel == _level);
        DataPlayerSongLevel played = player.listPlayerSongPlay.Where(s => s.idSongPlay == song.idSongPlay)
            .SelectMany(s => s.listPlayerSongLevel).FirstOrDefault(l => l.idSongLevel == level.idSongLevel);
        ClientData.SetData<string>("idPlayerAlbum", player.idPlayerAlbumPlay);
        ClientData.SetData<DataSongLevel>("songLevel", level);
        ClientData.SetData<DataSongPlay>("songPlay", song);
        ClientData.SetData<DataPlayerSongLevel>("playerSongLevel", played ?? new DataPlayerSongLevel());
        ClientData.SetData<string>("mode", "dance");
        return level;
    }

    /// <summary>The team page's choices, the play's score and coins, then the scene change.</summary>
    string PlayEnds(GamePlayScore.DataScorePlay _score, int _coins = 0, bool _expCoupon = false)
    {
        ClientData.SetData("isExpSelect", _expCoupon);
        ClientData.SetData(Team);
        ClientData.SetData<GamePlayScore.DataScorePlay>(_score);
        ClientData.SetData<int>("coinBonusSkill", _coins);
        ControlPages.Goto(EPage.PageResultScene, EScene.ResultScore);
        Engine.Run(6);
        return host.Show();
    }

    /// <summary>OK on the song result, then on the player result with no card dropped.</summary>
    string ToTeamResult()
    {
        Run("call UIPageResultScene OnClickOkDown");
        Random.InitState(1);
        return Run("call UIPageResultUser OnClickOkDown");
    }

    [Fact]
    public void SongResultSavesTheScoreAddsQuestPointsShowsTheRankingAndTheVictoryPose()
    {
        ToLobby();
        MemoryData.SaveData("nara_victory", "vp2");     // as PageTheater keeps the chosen pose
        DataSongLevel level = Song(0);
        string shown = PlayEnds(Score(level.conditionScore, level.maxNotes));

        Assert.Contains("page PageResultScene", shown);
        Assert.Contains("txtScore: 2,000", shown);
        DataPlayerSongLevel saved = PlayerAlbum.listPlayerSongPlay[0].listPlayerSongLevel.Single();
        Assert.Equal((2000, 9, 1, 3), (saved.heightScore, saved.heightCombo, saved.heightClear, saved.star));
        Assert.Equal((2, 4), (saved.indexRankScore, saved.indexRankCombo));   // B score, S combo
        Assert.Equal(3, Player.star);
        // The day's quests this play counts for: a play, an Easy clear, its 20 red notes, a full
        // combo, this song; not a member the team lacks.
        DataPlayerDailyQuest quests = Get<DataAPI.PlayerDataDailyQuest>("test_player_daily_quests/API_Player_Data_DailyQuest").data;
        int[] points = { 0, 0, 1, 1, 0, 0, 0, 1, 1, 20, 0, 0, 0, 0, 1 };
        Assert.Equal(quests.listQuest.Select(q => q.indexTypeQuest == 2 && q.idLink != "s1" ? 0 : points[q.indexTypeQuest]), quests.listPointQuest);
        PageResultScene page = Object.FindObjectOfType<PageResultScene>();
        Assert.Equal("Jump", page.nameAnim);
        Assert.True(page.animShowVictory.GetCurrentAnimatorStateInfo(0).IsName("ShowVictory"));
        Assert.Contains("popup PopupRankingSongLevel", Run("call UIPageResultScene HandleClickRanking"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PlayEndedByTheGameSavesTheScoreAndAddsQuestPoints()
    {
        ToLobby();
        Run("call PageLobby HandleOnClickLetDance", "call PopupMessage OnClickConfirm");
        Run("call PageDance SetSelectMusic 0 sp1");
        Assert.Contains("page PagePreviewStage", Run("call PageSelectTeamDance HandleOnClickBtn3D", "call UIPage_SelectTeamDance HandleOnclickLiveBtn"));
        // The chart's first note, a tap in lane 3, on the hit line; the rest are missed.
        Assert.True(Engine.RunUntil(() => Object.FindObjectsOfType<MovetoPointA>().Any(m => m.isActive && m.laneNote == 3
            && m.timeNote >= Object.FindObjectOfType<TestScript>().delayMove), 15));
        Command("call UIGamePlay SendHandleDown 3");
        Command("call UIGamePlay SebdHandleExit 3");
        Assert.True(Engine.RunUntil(() => host.Show().Contains("page PageResultScene"), 20));
        Engine.Run(2);
        GamePlayScore.DataScorePlay score = ClientData.GetData(new GamePlayScore.DataScorePlay());
        Assert.Equal((1, 7), (score.redTapScore, score.miss));
        Assert.Equal(score.TotalScore, PlayerAlbum.listPlayerSongPlay[0].listPlayerSongLevel.Single().heightScore);
        // A play, an Easy play, its red notes, this song; not Lumi, not a full combo.
        DataPlayerDailyQuest quests = Get<DataAPI.PlayerDataDailyQuest>("test_player_daily_quests/API_Player_Data_DailyQuest").data;
        var points = new System.Collections.Generic.Dictionary<string, int> { ["q1"] = 1, ["q2"] = 1, ["q3"] = 1, ["q4"] = 1, ["q5"] = 0, ["q6"] = 0 };
        Assert.Equal(quests.listQuest.Select(q => points[q.idQuest]), quests.listPointQuest);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AfterAGoodPlayTheResultAndTheLevelsRankingListItsPlayersBestFirstWithThePlayersPlace()
    {
        ToLobby();
        Run("call PageLobby HandleOnClickLetDance", "call PopupMessage OnClickConfirm");
        Run("call PageDance SetSelectMusic 0 sp1");
        Run("call PageSelectTeamDance HandleOnClickBtn3D", "call UIPage_SelectTeamDance HandleOnclickLiveBtn");
        PlayWell();
        Assert.True(Engine.RunUntil(() => host.Show().Contains("page PageResultScene"), 20));
        Engine.Run(2);
        // 2,531 of a good play: below Aoi's 3,200, above Kenta's 2,400 and Sora's 1,200.
        Assert.Contains("txtRanking: Ranking : 2", host.Show());
        string shown = Run("call UIPageResultScene HandleClickRanking");
        Assert.Contains("popup PopupRankingSongLevel", shown);
        Assert.Contains("txtRanking: Ranking : 2", shown.Substring(shown.IndexOf("popup PopupRankingSongLevel")));
        Assert.Equal(new[] { "Aoi", "Mali", "Kenta", "Sora" }, shown.Split('\n').Where(l => l.Contains("txtname: ")).Select(l => l.Split(": ")[1]));
        Assert.Contains("txtScore: 2,531", shown);
    }

    [Fact]
    public void APlayerAtTheTopLevelIsShownNoExpGained()
    {
        ToLobby();
        DataAPI.PlayerDataPlayer top = ClientData.GetData<DataAPI.PlayerDataPlayer>("players/API_Player_Data_Player", true);
        top.data.levelPlayer = 60;
        ClientData.SetData("players/API_Player_Data_Player", top, true);
        DataSongLevel level = Song(3);
        PlayEnds(Score(level.conditionScore, level.maxNotes));
        Assert.Contains("txtExpPlus: + 0", Run("call UIPageResultScene OnClickOkDown"));
        Assert.Equal((60, 0), (Player.levelPlayer, Player.currentExp));
    }

    [Fact]
    public void PlayerResultAddsExpWithTheLevelUpPopupDropsItemsThenTurnsAndAddsDroppedCards()
    {
        ToLobby();
        DataSongLevel level = Song(3);
        for (int i = 0; i < 9; i++)     // earlier Expert plays: 900 of the 1000 exp of level 1
            Act("test_players/API_Action_Update_Exp_Player", new DataAPI.DataActionUpdateExpPlayer { idSongLevel = level.idSongLevel });
        int coin = Player.coin;
        PlayEnds(Score(level.conditionScore, level.maxNotes), 50);
        string shown = Run("call UIPageResultScene OnClickOkDown");
        Assert.Contains("txtExpPlus: + 100", shown);
        Assert.Contains("amountTxt: X 850", shown);     // Expert's coin and the play's bonus coins
        Assert.Equal((2, 0, coin + 850), (Player.levelPlayer, Player.currentExp, Player.coin));
        Engine.Run(3);
        shown = host.Show();
        Assert.Contains("popup PopupLevelUp", shown);
        Assert.Contains("txtLevelUser: 2", shown);
        Assert.Contains("upEnergy: 32", shown);         // each level adds 2 energy and 2 card slots
        Assert.Contains("upCardSlot: 32", shown);
        int ends = 0;
        Object.FindObjectOfType<UIUpdateGate>().OnLevelUp.AddListener(() => ends++);
        Run("call UIPopupLevelup HandleOnClickOk");
        Assert.Equal(0, ends);      // the bar stays still once the gain is shown

        int cards = Cards.Count;
        Random.InitState(5);        // the server drops one card
        Assert.Contains("popup PageUIDropCard", Run("call UIPageResultUser OnClickOkDown"));
        UIPageDropCard drop = Object.FindObjectOfType<UIPageDropCard>();
        Assert.True(drop.BackCard.activeSelf && !drop.ShowCard.activeSelf);     // face down
        Run("call UIPageDropCard _HandleOnClickContinue");
        Assert.True(drop.ShowCard.activeSelf && drop.uicardlist[0].activeSelf && !drop.uicardlist[1].activeSelf);
        Assert.Equal(cards + 1, Cards.Count);
        Assert.Contains("page PageResultExpTeam", Run("call UIPageDropCard _HandleOnclickOk"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TeamResultGivesEachCardExpAndRelationshipThenOpensTheAchievementRewards()
    {
        ToLobby();
        // The team: a card an earlier play dropped as centre, and an SR card from a code
        Random.InitState(5);
        string dropped = Get<DataAPI.PlayerDataListMemberCard>("test_player_member_cards/API_Player_Check_Drop_Card").listData[0].idPlayerMemberCard;
        DataAPI.DataListItemReward claimed = null;
        ConnectAPI.RequestAPIParamPlayer<DataAPI.DataListItemReward, DataAPI.DR_ActionClaimCode>("test_players/API_Player_Action_ClaimCode", "p1",
            new DataAPI.DR_ActionClaimCode { codeClaim = "LUMI" }, d => claimed = d);
        Assert.NotNull(claimed);
        string idTeam = Team.idPlayerTeam;
        Act("test_player_teams/API_Action_Switch_Member_Team", new DataAPI.DataActionSwitchMemberTeam { idTeamSwitch = idTeam, idMemberInTeam = Team.listPlayerMemberCard[0].idPlayerMemberCard, idMemberInStore = dropped });
        Act("test_player_teams/API_Action_Switch_Member_Team", new DataAPI.DataActionSwitchMemberTeam { idTeamSwitch = idTeam,
            idMemberInStore = Cards.Single(c => c.dataMemberCard.GetIndexRarity == 2).idPlayerMemberCard });
        Song(3);
        PlayEnds(Score(1000, 10), 0, true);

        ToTeamResult();
        Engine.Run(18);
        string shown = host.Show();
        // Expert's 400 exp, doubled by the coupon, and again for the centre
        Assert.Equal(new[] { "1,600", "800" }, shown.Split('\n').Where(l => l.Contains("txtExpPlus")).Select(l => l.Split(' ').Last()));
        DataPlayerMemberCard[] team = Team.listPlayerMemberCard.ToArray();
        Assert.Equal((10, 0, 0), (team[0].level, team[0].exp, team[0].relationshipPoint));   // its top level: 900 used
        Assert.Equal((5, 200, 1), (team[1].level, team[1].exp, team[1].relationshipPoint));  // 60 + 120 + 180 + 240, then 200; an SR card
        Assert.Contains("txtLevel: 10", shown);
        int rounds = Debug.Lines.Count(l => l.StartsWith("AnimUp Exp"));
        Engine.Run(2);
        Assert.Equal(rounds, Debug.Lines.Count(l => l.StartsWith("AnimUp Exp")));     // the bars have stopped
        Assert.False(ClientData.GetData("isExpSelect", true));
        Assert.Contains("popup PageSkillReward", Run("call UIPageResultExpTeam OnClickOkDown"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SongAchievementsGrantTheirItemsOnceThenTheResultGoesBackToSongSelection()
    {
        ToLobby();
        DataSongLevel level = Song(0);
        PlayEnds(Score(level.conditionScore, level.maxNotes));
        ToTeamResult();
        int coin = Player.coin, diamond = Player.diamond;
        string shown = Run("call UIPageResultExpTeam OnClickOkDown");
        // Score C and B, combo C to S, clear C
        Assert.Equal(7, shown.Split("amountTxt").Length - 1);
        Assert.Equal((coin + 3500, diamond + 60), (Player.coin, Player.diamond));
        Run("call UIGetItem HandleOnClickOK");
        Assert.Equal(7, Object.FindObjectsOfType<ItemScoreAchievement>().Count(i => i.picComplete.activeSelf));
        Assert.Contains("scene: SelectDance", Run("call UIPageSkillReward HandleOnclickOk ok"));

        Song(0);
        PlayEnds(Score(level.conditionScore, level.maxNotes));
        ToTeamResult();
        coin = Player.coin;
        Assert.Contains("scene: SelectDance", Run("call UIPageResultExpTeam OnClickOkDown"));
        Assert.Equal(coin, Player.coin);
        Assert.Empty(Engine.Errors);
    }
}
