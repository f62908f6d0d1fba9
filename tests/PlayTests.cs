/*
 * Drives song selection and the play through the same handler commands a user's taps reach,
 * starting from GameTest's first run to the lobby. The helpers build the path step by step:
 * ToDance opens the dance page, OpenAlbum posts a score, ToTeam picks level and speed and opens
 * the team page, and Play loads the song's clip and chart and enters GamePlay. Get and Act call
 * the API directly as player p1 to read or change what the server holds. Chart builds small 120
 * bpm charts, and At, Down, Up and Tap time lane input against the front note's distance from the
 * hit line.
 */
using System.Linq;
using Bank;
using DataStruct;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using ETypeNote = PatternNote.DataNote.ETypeNote;

/// <summary>Song selection (SelectDance) and the play (GamePlay): the album, song, level and
/// speed, the team page and the live, then notes judged from the lane handlers.</summary>
public class PlayTests : GameTest
{
    /// <summary>The lobby's dance button, past the first album's unlock message.</summary>
    string ToDance(System.Action _inLobby = null)
    {
        // _inLobby runs once the lobby is reached and before the dance button, so any API changes
        // it makes are in place when the dance page loads.
        ToLobby();
        _inLobby?.Invoke();
        Run("call PageLobby HandleOnClickLetDance");
        return Run("call PopupMessage OnClickConfirm");
    }

    /// <summary>
    /// Returns whatever the callback has set by the time RequestAPIPlayer returns, because no
    /// frames run in between.
    /// </summary>
    static T Get<T>(string _api) where T : class
    {
        T got = null;
        ConnectAPI.RequestAPIPlayer<T>(_api, "p1", d => got = d);
        return got;
    }

    /// <summary>
    /// done is a nullable bool. If the callback has not fired, Assert.True gets null and fails, and
    /// the API name appears in the failure message.
    /// </summary>
    static void Act<T>(string _api, T _data)
    {
        bool? done = null;
        ConnectAPI.RequestAPIAction(_api, "p1", _data, ok => done = ok);
        Assert.True(done, _api);
    }

    /// <summary>A score for the first song's easy level, as a finished play posts it: the album opens.</summary>
    string OpenAlbum()
    {
        // Posts a score of 1 for sl1_0 into the player's current album play, giving the album a
        // played easy level as a finished play would.
        Act("test_player_song_plays/API_Action_Add_ScorePlay", new DataAPI.DataActionAddScorePlay { idPlayerAlbumPlay = ClientData.GetData<string>("idPlayerAlbum"), idSongPlay = "sp1", idSongLevel = "sl1_0", score = 1, combo = 1 });
        return Run("call PageDance HandleClosePopUp true");
    }

    /// <summary>The team page in 2D for a level of the first song.</summary>
    string ToTeam(int _level, int _speed)
    {
        ToDance();
        // Level 0 is playable from the start, and every higher level is reached only after the
        // album is opened.
        if (_level > 0) OpenAlbum();
        // The speed is chosen before the song. SetSelectMusic takes the level index and the song
        // id and moves on to the team page.
        Run("call PageDance OnSelectSpeed " + _speed, "call PageDance SetSelectMusic " + _level + " sp1");
        // This one click leaves the team page in 2D, and TeamOptions later reads is3D back as
        // false.
        return Run("call PageSelectTeamDance HandleOnClickBtn3D");
    }

    /// <summary>Hands over to the play as PagePreviewStage does at its end: the song's clip from its
    /// bundle (given as the song's own clip) and the chart from content, unless one is given.</summary>
    MainGameplay Play(PatternNote _chart = null)
    {
        DataSongPlay song = ClientData.GetData("songPlay", new DataSongPlay());
        DataSongLevel level = ClientData.GetData("songLevel", new DataSongLevel());
        // Level index 4 plays the song with no chart, so for it no chart is loaded or stored and
        // the wait needs only the clip.
        bool mv = level.indexLevel == 4;
        ConnectAssetBundles.LoadAssetBundle<AudioClip>("assetAudioSong", song.dataSong.loadNameAssetAudio, song.dataSong.loadNameAssetAudio, 0, null, clip => song.dataSong.audioClip = clip);
        // A chart passed by the caller is kept. Only without one is the level's JSON chart loaded
        // from content.
        if (_chart == null && !mv) ConnectJsonAsset.LoadTextAsset<PatternNote>("jsonSongLevel", level.loadNameJson, chart => _chart = chart);
        Assert.True(Engine.RunUntil(() => song.dataSong.audioClip != null && (_chart != null || mv), 5));
        // ReadAmountNote runs before the chart is stored as patternNote, which PlayWell and the
        // play read back.
        if (!mv) { _chart.ReadAmountNote(); ClientData.SetData("patternNote", _chart, true); }
        // The song data is stored back after its clip is set.
        ClientData.SetData("songPlay", song);
        Run("call PageSelectTeamDance ClosePage PageGamePlay GamePlay");
        // Errors logged while the play is entered are dropped, so a later
        // Assert.Empty(Engine.Errors) covers only the play itself.
        Engine.Errors.Clear();
        return Object.FindObjectOfType<MainGameplay>();
    }

    /// <summary>
    /// Notes that give the same beat index go into one BeatNotes, in the order given. Each later
    /// note in a beat gets isDual, and the beat's first note gets it once a second note joins. So
    /// (8,0,tap),(8,5,tap) gives two dual notes.
    /// </summary>
    static PatternNote Chart(params (int beat, int lane, ETypeNote type)[] _notes)
    {
        PatternNote chart = new PatternNote { bpmSong = 120, rateBeat = 1 };
        foreach (var n in _notes)
        {
            // Beats are looked up by index and appended when new, so the list keeps the order in
            // which beats first appear and is not sorted.
            PatternNote.BeatNotes beat = chart.listBeatNotes.FirstOrDefault(b => b.indexBeat == n.beat);
            if (beat == null) chart.listBeatNotes.Add(beat = new PatternNote.BeatNotes { indexBeat = n.beat });
            beat.listDataNote.Add(new PatternNote.DataNote { laneNote = n.lane, typeNote = n.type, isDual = beat.listDataNote.Count > 0 });
            beat.listDataNote[0].isDual = beat.listDataNote.Count > 1;
        }
        return chart;
    }

    /// <summary>Runs until the lane's front note is _offset seconds from the hit line.</summary>
    static void At(MainGameplay _play, int _lane, float _offset)
    {
        // The wait ends on the first frame that an active note in the lane has timeNote at or past
        // delayMove + _offset. A negative offset stops short of the hit line and a positive one
        // stops past it. For example, if delayMove were 2, an offset of -0.02 would stop at 1.98.
        Assert.True(Engine.RunUntil(() => Object.FindObjectsOfType<MovetoPointA>().Any(m => m.isActive && m.laneNote == _lane && m.timeNote >= _play.testScript.delayMove + _offset), 15), "no note in lane " + _lane);
    }

    void Down(int _lane) { Command("call UIGamePlay SendHandleDown " + _lane); }
    void Up(int _lane) { Command("call UIGamePlay SebdHandleExit " + _lane); }
    /// <summary>
    /// The press and the lift are two commands with no frame run between them by the test.
    /// </summary>
    void Tap(int _lane) { Down(_lane); Up(_lane); }

    [Fact]
    public void AlbumSongLevelAndSpeedArePickedAndALockedAlbumStaysLocked()
    {
        Assert.Contains("TxtNameMusicChallenge: First Light", ToDance());
        string shown = OpenAlbum();
        Assert.Contains("TxtNameMusic: First Light", shown);
        Assert.Contains("TxtNameMusic: Neon Steps", shown);
        // Selecting the second album shows its star target, and the next line shows the first
        // album's songs again.
        Assert.Contains("TxtTargetStar: 6", Run("call UIPageDance HandleSelectAlbum al2"));
        Assert.Contains("TxtNameMusic: Neon Steps", Run("call UIPageDance HandleSelectAlbum al1"));
        Assert.Contains("popup PageSkillReward", Run("call UIPageDance HandleClickAm 1 sp1"));
        Run("call UIPageSkillReward HandleOnclickOk \"\"");
        shown = Run("call UIPageDance HandleClickRanking 1 sp1");
        Assert.Contains("popup PopupRankingSongLevel", shown);
        // Normal's other players, best first; the player has no record of it yet.
        Assert.Equal(new[] { "Aoi", "Kenta" }, shown.Split('\n').Where(l => l.Contains("txtname: ")).Select(l => l.Split(": ")[1]));
        Run("call UI_PageRanking HandleOnBackClick");
        // Level 1 is Normal (sl1_1), and the slider sets speed 2. Both are read back from
        // ClientData once the song is chosen.
        Run("call UIPageDance HandleSelectLevel 1 sp1", "call UI_SelectSpeed HandleSliderSpeed 2");
        shown = Run("call UIPageDance HandleSelectSong 1 sp1");
        Assert.Contains("page PageSelectTeamDance", shown);
        Assert.Contains("textDifficultyLv: Normal", shown);
        Assert.Equal(2, ClientData.GetData("speed", 0));
        Assert.Equal("sl1_1", ClientData.GetData("songLevel", new DataSongLevel()).idSongLevel);
    }

    [Fact]
    public void TeamOptionsAndTheLiveSpendTheLevelsEnergyAndTheCoupon()
    {
        ToTeam(1, 1);
        // Buys the coupon deal directly, so the item popup has a coupon to list.
        Act("test_item_deals/API_Action_Buy_Coupon", new DataAPI.DataActionBuyItem { idItemDeal = "d_cp1" });
        Run("call PageSelectTeamDance OnClickAutoEditBtn", "call PageSelectTeamDance HandleOnClickGreeting");
        Assert.Contains("popup PopupUseCoupon", Run("call PageSelectTeamDance OnClickItemBtn"));
        // The popup's first listed item is the coupon that was just bought.
        string coupon = Object.FindObjectOfType<PopupUseCoupon>().playerDataListItem[0].idPlayerItem;
        Run("call PopupUseCoupon OnClickUseCoupon " + coupon + " false", "call UIPopupUseItemCoupon HandleButtonBackClick");
        // Using the coupon stores its item under dataItemCouponExp.
        Assert.Equal("item_cp_exp", ClientData.GetData("dataItemCouponExp", new DataItem()).idItem);
        Assert.Contains("scene: GamePlay", Run("call UIPage_SelectTeamDance HandleOnclickLiveBtn"));
        // The live takes this level's 8 energy from the player's 30.
        Assert.Equal(30 - 8, Get<DataAPI.PlayerDataPlayer>("test_players/API_Player_Data_Player").data.currentEnergy);
        // The single bought coupon is used up by the live.
        Assert.DoesNotContain(Get<DataAPI.PlayerDataListItem>("test_player_items/API_Player_DataList_Item_Coupon").listData, i => i.amountItem > 0);
        Assert.False(ClientData.GetData("is3D", true));
        Assert.True(Engine.RunUntil(() => host.Show().Contains("page MainGameplay"), 10));
    }

    [Fact]
    public void ShortOfEnergyTheLiveOpensTheBottlePopup()
    {
        // The two energy uses are made in the lobby, before the dance page loads.
        ToDance(() =>
        {
            Act("test_players/API_Action_Use_Energy_Play", new DataAPI.DataActionUseEnergyPlay { idSongLevel = "sl1_3" });
            Act("test_players/API_Action_Use_Energy_Play", new DataAPI.DataActionUseEnergyPlay { idSongLevel = "sl1_3" });
        });
        OpenAlbum();
        Assert.Contains("popup PopupUseBottleEnergy", Run("call PageDance SetSelectMusic 3 sp1"));
        // From 30, two uses leave 6, so each use costs 12. That is too little for level 3, so the
        // bottle popup opens instead of the team page.
        Assert.Equal(6, Get<DataAPI.PlayerDataPlayer>("test_players/API_Player_Data_Player").data.currentEnergy);
    }

    [Fact]
    public void SongIsPlayedWithTapsHoldsAndFlicksAndEndsInTheResultScene()
    {
        // sl1_0: taps in lanes 3 and 2, a hold in lane 1, a right flick in lane 4, a left flick in
        // lane 1 and two taps together in lanes 0 and 5.
        ToTeam(0, 2);
        MainGameplay play = Play();
        GamePlayScore score = play.gamePlayScore;
        // The lane 3 tap is made at the hit line. The lane 2 tap that follows is never played and
        // becomes the one miss, costing 5 HP at this level.
        At(play, 3, 0); Tap(3);
        Assert.True(Engine.RunUntil(() => score.scoreAllGamePlay.miss == 1, 3));
        Assert.Equal((int)score.maxHpPlayer - 5, score.hpCurrentPlayer);
        At(play, 1, 0); Down(1);
        // The hold is kept until three hold scores are counted, with up to three seconds allowed,
        // and then let go.
        Engine.RunUntil(() => score.scoreAllGamePlay.greenHoldScore == 3, 3);
        Up(1);
        At(play, 4, -0.02f);
        // The right flick is made as a touch that begins at x 500 and moves 60 px right during one
        // stepped frame, while lane 4 is pressed and then lifted around it.
        Input.SetTouches(new Touch { phase = TouchPhase.Began, position = new Vector2(500, 100) });
        Down(4);
        Input.SetTouches(new Touch { phase = TouchPhase.Moved, position = new Vector2(560, 100) });
        Engine.Step();
        Input.SetTouches(new Touch { phase = TouchPhase.Ended, position = new Vector2(560, 100) });
        Up(4);
        At(play, 1, 0); Command("call ControllerbtnCanvas HandleBtnNoteSwipeLeft 1");
        // Both lanes are pressed before either lifts, which scores the pair as one dual.
        At(play, 0, -0.02f); Down(0); Down(5); Up(0); Up(5);
        GamePlayScore.DataScorePlay data = score.scoreAllGamePlay;
        // The counts are: miss 1 (lane 2), holds 3, swipes 2, taps 3 (lane 3 and the dual pair),
        // dual 1.
        Assert.Equal((1, 3, 2, 3, 1), (data.miss, data.greenHoldScore, data.blueSwipeScore, data.redTapScore, data.dualScore));
        // combo is the best run. The miss ended the first run of one tap, then 3 hold notes, 2
        // flicks and the 2 dual taps make 7.
        Assert.Equal(7, data.combo);
        Assert.True(Engine.RunUntil(() => host.Show().Contains("scene: ResultScore"), 12));
        // The result stored in ClientData under its own type carries the same total.
        Assert.Equal(data.TotalScore, ClientData.GetData(new GamePlayScore.DataScorePlay()).TotalScore);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AFlickIsPlayedWithAFingersMove()
    {
        ToTeam(0, 2);
        MainGameplay play = Play(Chart((0, 4, ETypeNote.flickLeft)));
        At(play, 4, -0.04f);
        Down(4);
        // The finger's began, moved and ended positions, 60 px to the left, are given between the
        // lane's press and release.
        Command("touch 0 Began 500 100");
        Command("touch 0 Moved 440 100");
        Command("touch 0 Ended 440 100");
        Up(4);
        GamePlayScore.DataScorePlay data = play.gamePlayScore.scoreAllGamePlay;
        // Those touches alone are enough to score the flick, without calling the swipe handler.
        Assert.Equal((1, 0, 1), (data.blueSwipeScore, data.miss, data.combo));
    }

    [Fact]
    public void AChartThatFailsToLoadIsOfferedAgain()
    {
        ToTeam(1, 2);
        DataSongLevel level = ClientData.GetData("songLevel", new DataSongLevel());
        // Pointing the level at a chart name that content does not have makes the chart load fail
        // when the live starts.
        level.loadNameJson = "sl_missing";
        ClientData.SetData("songLevel", level);
        Run("call UIPage_SelectTeamDance HandleOnclickLiveBtn");
        Assert.True(Engine.RunUntil(() => host.Show().Contains("warning: Connection fail"), 10));
        Run("call WarningMessage OnClickRetry");
        // Retrying asks for the same missing name, so the warning comes back.
        Assert.True(Engine.RunUntil(() => host.Show().Contains("warning: Connection fail"), 10));
    }

    [Fact]
    public void AGoodPlayEarnsTheLevelsScoreAndComboStars()
    {
        ToTeam(1, 2);
        Run("call UIPage_SelectTeamDance HandleOnclickLiveBtn");
        PlayWell();
        Assert.True(Engine.RunUntil(() => host.Show().Contains("page PageResultScene"), 20));
        // Normal asks 3,000 and a combo of 8: the play's 3,631 and 13 earn both stars, and the
        // first clear the third.
        Assert.Contains("txtScore: 3,631", host.Show());
        // Read back from the server as p1: the Normal level of the first song in the first album
        // play.
        DataPlayerSongLevel saved = Get<DataAPI.PlayerDataListAlbumPlay>("test_player_album_plays/API_Player_DataList_AlbumPlay").listData[0]
            .listPlayerSongPlay[0].listPlayerSongLevel.Single(l => l.idSongLevel == "sl1_1");
        Assert.Equal((3631, 13, 3), (saved.heightScore, saved.heightCombo, saved.star));
    }

    [Fact]
    public void AtZeroHpThePlayFailsBackToSongSelection()
    {
        ToTeam(3, 2);
        // Level 3 is left untouched until misses drain HP to zero, the fail UI shows and timeScale
        // stops at 0.
        MainGameplay play = Play();
        Assert.True(Engine.RunUntil(() => host.Show().Contains("failShowUI: Live failed"), 20));
        Assert.Equal(0f, Time.timeScale);
        Run("call MainGameplay HandleExitGameplay");
        Assert.True(Engine.RunUntil(() => host.Show().Contains("page PageDance"), 5));
        // Leaving the failed play puts timeScale back to 1.
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PauseStopsThePlayAndResumeGoesOnAfterTheCountdown()
    {
        ToTeam(0, 2);
        MainGameplay play = Play();
        // Pause comes one second before the lane 3 note reaches the hit line, while lane 2 is held
        // down.
        At(play, 3, -1);
        Down(2);
        Assert.Contains("pauseAll: Paused", Run("call BtnStartGame PauseGame"));
        Up(2);   // a finger let go in the pause is let go
        Assert.Empty(Object.FindObjectOfType<ControllerbtnCanvas>().listTouch);
        MovetoPointA note = Object.FindObjectsOfType<MovetoPointA>().First(m => m.isActive);
        float time = note.timeNote;
        // A second of frames passes during the pause and the note does not move.
        Engine.Run(1);
        Assert.Equal(time, note.timeNote);
        // DelayUnpause's countdown finishes within Run's two seconds, after which time runs again
        // and the note moves on.
        Assert.DoesNotContain("Paused", Run("call BtnStartGame DelayUnpause"));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(note.timeNote > time);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void MvLevelPlaysTheSongWithoutNotesAndReturns()
    {
        ToDance();
        OpenAlbum();
        Run("call PageDance SetSelectMusic 4 sp1");
        MainGameplay play = Play();
        // Nine seconds in, the MV level shows no gameplay page and no notes exist.
        Engine.Run(9);
        Assert.DoesNotContain("page MainGameplay", host.Show());
        Assert.Empty(Object.FindObjectsOfType<MovetoPointA>());
        Run("call PauseMVMode pauseMV");
        Assert.Equal(0f, Time.timeScale);
        Run("call PauseMVMode UnpauseMV");
        Assert.True(Engine.RunUntil(() => host.Show().Contains("page PageDance"), 16));
        // The MV level takes no energy, so the player still has 30.
        Assert.Equal(30, Get<DataAPI.PlayerDataPlayer>("test_players/API_Player_Data_Player").data.currentEnergy);
    }

    // ---- the rules ----

    [Fact]
    public void TapGradeFollowsItsTimingAndTooEarlyIsIgnoredPastAnEmptyBeat()
    {
        ToTeam(0, 0);
        PatternNote chart = Chart((0, 3, ETypeNote.tap), (4, 3, ETypeNote.tap), (8, 3, ETypeNote.tap));
        // An empty beat 2 goes between beats 0 and 4, so the chart holds a beat with no notes.
        chart.listBeatNotes.Insert(1, new PatternNote.BeatNotes { indexBeat = 2 });
        MainGameplay play = Play(chart);
        GamePlayScore.DataScorePlay data = play.gamePlayScore.scoreAllGamePlay;
        // A tap 0.3 s before the line is too early. It grades nothing and leaves the note to be
        // judged.
        At(play, 3, -0.3f); Tap(3);
        Assert.Equal(0, data.fantastic + data.perfect + data.great + data.good);
        // A tap 0.14 s early grades great, 0.01 s early grades fantastic, and 0.095 s late grades
        // good.
        At(play, 3, -0.14f); Tap(3);
        Assert.Equal(1, data.great);
        At(play, 3, -0.01f); Tap(3);
        Assert.Equal(1, data.fantastic);
        At(play, 3, 0.095f); Tap(3);
        // None is missed, so the too-early tap did not take the first note.
        Assert.Equal((1, 1, 1, 0), (data.fantastic, data.great, data.good, data.miss));
    }

    [Fact]
    public void HoldIsJudgedToItsEndAndLetGoTooSoonIsMissed()
    {
        // The second hold's body shares its beat with a tap, in the second column.
        ToTeam(0, 2);
        MainGameplay play = Play(Chart((0, 2, ETypeNote.holdFirst), (1, 2, ETypeNote.hold), (2, 2, ETypeNote.holdLast),
            (4, 2, ETypeNote.holdFirst), (5, 0, ETypeNote.tap), (5, 2, ETypeNote.hold), (6, 2, ETypeNote.holdLast)));
        GamePlayScore.DataScorePlay data = play.gamePlayScore.scoreAllGamePlay;
        // The first hold is pressed 0.06 s early and kept for 1.2 s, and each of its three notes
        // grades perfect.
        At(play, 2, -0.06f); Down(2);
        Engine.Run(1.2f);
        Assert.Equal((3, 0, 3), (data.perfect, data.miss, data.combo));
        Up(2);
        // The second hold is pressed on time but let go after 0.2 s, before its body and last
        // note.
        At(play, 2, 0); Down(2);
        Engine.Run(0.2f);
        Up(2);
        At(play, 0, 0); Tap(0);
        Engine.Run(1.5f);
        // There are 4 hold scores: the first hold's 3 and the second hold's first note. The early
        // release counts one miss.
        Assert.Equal((4, 1, 1), (data.greenHoldScore, data.redTapScore, data.miss));
        // The run is 0 although the tap hit, so the miss was counted after the tap.
        Assert.Equal(0, play.gamePlayScore.comboScore);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LeavingThePlayHidesAHoldLineThatOutlivesAnEarlierOne()
    {
        ToTeam(0, 2);
        // The lane 4 hold starts on beat 1 as the lane 2 hold ends and runs to beat 8. The wait
        // ends once the first line has stopped updating and the second still updates.
        MainGameplay play = Play(Chart((0, 2, ETypeNote.holdFirst), (1, 2, ETypeNote.holdLast),
            (1, 4, ETypeNote.holdFirst), (2, 4, ETypeNote.hold), (8, 4, ETypeNote.holdLast)));
        RandomNotes notes = Object.FindObjectOfType<RandomNotes>();
        Assert.True(Engine.RunUntil(() => !notes.listHoldNoteLine[0].isUpdate && notes.listHoldNoteLine[1].isUpdate, 15));
        Command("call MainGameplay HandleExitGameplay");
        // Exiting mid-hold deactivates the second line, which is still running.
        Assert.False(notes.listHoldNoteLine[1].gameObject.activeSelf);
    }

    [Fact]
    public void MissLowersHpByTheLevelsDamageAndBreaksTheCombo()
    {
        ToTeam(0, 2);
        MainGameplay play = Play(Chart((0, 3, ETypeNote.tap), (2, 3, ETypeNote.tap), (4, 3, ETypeNote.tap), (6, 3, ETypeNote.tap)));
        GamePlayScore score = play.gamePlayScore;
        At(play, 3, 0); Tap(3);
        // Two on-time taps build a run of 2. The third note is left to pass, costing 5 HP and
        // ending the run.
        At(play, 3, 0); Tap(3);
        Assert.Equal(2, score.comboScore);
        Assert.True(Engine.RunUntil(() => score.scoreAllGamePlay.miss == 1, 3));
        Assert.Equal(((int)score.maxHpPlayer - 5, 0), (score.hpCurrentPlayer, score.comboScore));
        Assert.Contains("textHp: " + (score.maxHpPlayer - 5) + " / " + score.maxHpPlayer, host.Show());
        At(play, 3, 0); Tap(3);
        // The fourth tap starts a new run of 1, while the best run stays 2.
        Assert.Equal((1, 2), (score.comboScore, score.scoreAllGamePlay.combo));
    }

    [Fact]
    public void ScoreIsTheBaseTimesTheGradeAndTheNoteTypeAndDoubledForADual()
    {
        ToTeam(0, 2);
        MainGameplay play = Play(Chart((0, 3, ETypeNote.tap), (4, 4, ETypeNote.flickRight), (8, 0, ETypeNote.tap), (8, 5, ETypeNote.tap)));
        CheckScore judge = play.testScript.checkScore;
        // b is the sum of the game and team base scores. If the team base were 50, b would be 150.
        int b = judge.baseScoreGame + judge.baseScoreTeam;
        Assert.Equal(100, judge.baseScoreGame);
        At(play, 3, 0); Tap(3);
        // An on-time tap adds 2 × b, which is 300 with b 150.
        Assert.Equal(2 * b, play.gamePlayScore.scorePlayer);
        At(play, 4, -0.06f); Command("call ControllerbtnCanvas HandleBtnNoteSwipeRight 4");
        // A flick 0.06 s early adds 4 × (b × 0.9) cut to an int, which is 4 × 135 = 540 with b
        // 150.
        Assert.Equal(2 * b + 4 * (int)(b * 0.9f), play.gamePlayScore.scorePlayer);
        At(play, 0, -0.02f); Down(0); Down(5); Up(0); Up(5);
        // The dual pair adds 2b + (2b × 2 + 2b), which is 1,200 with b 150, for a total of 2,040.
        Assert.Equal(2 * b + 4 * (int)(b * 0.9f) + 2 * b + (2 * b * 2 + 2 * b), play.gamePlayScore.scorePlayer);
        // The shown score uses n0 grouping, as in 3,631.
        Assert.Contains("textScore: " + play.gamePlayScore.scorePlayer.ToString("n0"), host.Show());
    }
}
