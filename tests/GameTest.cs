using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using ETypeNote = PatternNote.DataNote.ETypeNote;

/// <summary>A started game, driven as the start drives it: the scene table, frames and the
/// handlers a user's taps call. Each test has its own data folder.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly Host host = new Host();

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid()));
        host.Boot();
    }

    public void Dispose() { host.Dispose(); }

    /// <summary>Runs the commands, then two seconds of frames, and returns what is shown.</summary>
    protected string Run(params string[] _commands)
    {
        foreach (string command in _commands) Command(command);
        Engine.Run(2);
        return host.Show();
    }

    /// <summary>Runs one command, which must reach its target and not fail.</summary>
    protected string Command(string _command)
    {
        string output = host.Command(_command);
        Assert.DoesNotMatch("^(no |unknown )|error", output);
        return output;
    }

    protected string SignInAsGuest()
    {
        Run("call UIPageLogin HandleClickToStart", "call UIPageLogin HandleClickGuest");
        return Run("call PopupMessage OnClickConfirm");
    }

    /// <summary>The first run: guest, English, a producer name, Nara as the starting member. The
    /// day's login reward counts as shown; _loginReward leaves it to the lobby.</summary>
    protected string ToLobby(bool _loginReward = false)
    {
        if (!_loginReward) Bank.ClientData.SetData("isLoginReward", true, true);
        SignInAsGuest();
        Run("call UIPopupLanguage HandleSelectEN", "call UIPopupLanguage HandleOnClickConfirm");
        Run("call InputField set_text Mali", "call UICreateProducerName HanedleClickConfirm");
        Run("call UIPageSelectStartMember HandleSelectCard mc02", "call UIPageSelectStartMember OnConfirm");
        Run("call UIPopupConfirmSelectMember HandleOnclickConfirm");
        Run("call BoxDialog OnBoxDialogClick");
        Engine.Run(4);
        return host.Show();
    }

    /// <summary>Redeems a code on the lobby's claim-code page and takes its reward.</summary>
    protected void ClaimCode(string _code)
    {
        Run("call PageLobby ClosePage PageClaimCode");
        Run("call InputField set_text " + _code, "call UIPageClaimCode HandleOnButtonOkClick", "call UIGetItem HandleOnClickOK", "call UIBackPage HandleBack");
    }

    /// <summary>A good play of the chart the live has loaded: each note taken on the hit line,
    /// taps and a hold's first note pressed on their lanes, a hold let go after its last note,
    /// flicks swiped. Returns once the last note is taken.</summary>
    protected void PlayWell()
    {
        PatternNote chart = Bank.ClientData.GetData("patternNote", new PatternNote());
        int taken = 0;
        foreach (PatternNote.BeatNotes beat in chart.listBeatNotes)
        {
            PatternNote.DataNote note = beat.listDataNote[0];
            taken += beat.listDataNote.Count;
            if (note.typeNote == ETypeNote.hold) continue;
            if (note.typeNote == ETypeNote.holdLast)
            {
                Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectOfType<GamePlayScore>().scoreAllGamePlay.combo >= taken, 5));
                Command("call UIGamePlay SebdHandleExit " + note.laneNote);
                continue;
            }
            Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectsOfType<MovetoPointA>().Any(m => m.isActive && m.laneNote == note.laneNote
                && m.timeNote >= UnityEngine.Object.FindObjectOfType<TestScript>().delayMove - 0.02f), 15), "no note in lane " + note.laneNote);
            if (note.typeNote == ETypeNote.flickLeft) Command("call ControllerbtnCanvas HandleBtnNoteSwipeLeft " + note.laneNote);
            else if (note.typeNote == ETypeNote.flickRight) Command("call ControllerbtnCanvas HandleBtnNoteSwipeRight " + note.laneNote);
            else
            {
                foreach (PatternNote.DataNote n in beat.listDataNote) Command("call UIGamePlay SendHandleDown " + n.laneNote);
                if (note.typeNote == ETypeNote.tap)
                    foreach (PatternNote.DataNote n in beat.listDataNote) Command("call UIGamePlay SebdHandleExit " + n.laneNote);
            }
        }
    }
}
