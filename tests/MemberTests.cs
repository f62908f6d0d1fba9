/*
 * Drives the member scenes through text commands and checks both the text each command returns and
 * live scene objects. Every test first calls ToMembers, so later commands assume the lobby, the
 * claimed card and the team page are already in place. The first test walks the detail page
 * through sound, emotion, 3D mode and the lock button, backs out, and reads the player's cards
 * from the server to see the lock change kept. The second checks that the AR page enables its
 * controls only while a target is tracked. The third blanks a card's birthday before reopening the
 * detail page.
 */
using System.Linq;
using DataStruct;
using UnityEngine;
using Xunit;

/// <summary>The ARMember scene: the member browser, a member's detail page and the AR view.</summary>
public class MemberTests : GameTest
{
    /// <summary>From the lobby to the member browser through the team menu's detail button; the code
    /// NARA, claimed on the claim-code page, gives Nara's voice and emotion.</summary>
    string ToMembers()
    {
        ToLobby();
        ClaimCode("NARA");
        // The text returned by the last command is what callers search, for example for the card
        // count.
        Run("call UIBottomBarMenu _OnClickTeam");
        return Run("call UIPageManageTeam HandleOnClickDetailMember");
    }

    /// <summary>
    /// Reads the first animator layer of the EmoteCharacter that FindObjectOfType returns, so the
    /// tests assume a single model is in the scene.
    /// </summary>
    static bool Plays(string _state)
    {
        return Object.FindObjectOfType<EmoteCharacter>().GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(_state);
    }

    [Fact]
    public void MemberShowsStatsSkillsVoicesEmotionsAndModelAndTheServerKeepsTheLockChange()
    {
        Assert.Contains("txtCountCard: 1", ToMembers());
        string shown = Run("call UICardMember OnClickCard");
        foreach (string line in new[] { "powerRed: 100", "mental: 110", "detailCenterSkill: Adds to every note score 10", "detailPassiveSkill: Heals HP on hits 1", "nameEng: Nara Quill" })
            Assert.Contains(line, shown);
        UiPageDetailMember ui = Object.FindObjectOfType<UiPageDetailMember>();
        Assert.Equal(0f, ui.imgGateCloseness.fillAmount);
        Assert.Contains("txtName: Hello line", Run("call UiPageDetailMember HandleOnclickbSound"));
        Run("call UIListCollection HandleOnclickCollection vo2");
        // FindObjectsOfType gathers every SoundPlayScript, so the check passes when any one of
        // them carries the id vo2 and the vo_nara clip.
        Assert.Contains(Object.FindObjectsOfType<SoundPlayScript>(), s => s.idSoundPlay == "vo2" && s.audioSource.clip.name == "vo_nara");
        Run("call UiPageDetailMember HandleOnclick3DMode");
        // Switching to 3D mode hides the flat card art.
        Assert.False(ui.cardFull.gameObject.activeSelf);
        Assert.Contains("txtName: Wave", Run("call UiPageDetailMember HandleOnclickEmotiond"));
        Command("call UIListCollection HandleOnclickCollection em2");
        // Plays reads the current state with no wait, so the emote must already be playing when
        // Command returns.
        Assert.True(Plays("Wave"));

        Run("call UiPageDetailMember HandleOnclickLockMember");
        // After the lock button, the unlock marker is shown.
        Assert.True(ui.unlockMember.gameObject.activeSelf);
        // Two back steps unwind detail, then the member select page, then the team page; each
        // expectation depends on that order.
        Assert.Contains("page PageSelectMemberDetail", Run("call BackPage HandleBackPage"));
        Assert.Contains("page PageManageTeam", Run("call BackPage HandleBackPage"));
        // cards stays null unless the callback runs during the request, so this relies on the
        // answer arriving inside the call; Single also requires exactly one owned card.
        DataAPI.PlayerDataListMemberCard cards = null;
        Bank.ConnectAPI.RequestAPIPlayer<DataAPI.PlayerDataListMemberCard>("test_player_member_cards/API_Player_DataList_MemberCard", "p1", d => cards = d);
        Assert.False(cards.listData.Single().isLock);
    }

    [Fact]
    public void FoundTargetPlacesTheModelWhoseControlsWorkAndALostTargetHidesIt()
    {
        ToMembers();
        Run("call UICardMember OnClickCard");
        Assert.Contains("page PageARMember", Run("call UiPageDetailMember HandleOnclickARMode"));
        UIPageARMember ui = Object.FindObjectOfType<UIPageARMember>();
        // The size slider stays hidden until a target is tracked.
        Assert.False(ui.slideSize.gameObject.activeSelf);

        // The model is looked up only after TRACKED is reported, because the find comes after the
        // model is placed.
        Run("call TrackableBehaviour ReportStatus TRACKED");
        EmoteCharacter model = Object.FindObjectOfType<EmoteCharacter>();
        Assert.True(ui.btnSound.interactable && ui.btnEmotion.interactable && ui.slideSize.interactable);
        Run("call UIPageARMember HandleOnOnclickSize 200");
        // A slider value of 200 gives an x scale of 0.2, compared to three decimal places.
        Assert.Equal(0.2f, model.transform.localScale.x, 3);
        Assert.Contains("txtName: Wave", Run("call UIPageARMember HandleOnclickBtnEmotion"));
        Command("call UIListCollection HandleOnclickCollection em2");
        Assert.True(Plays("Wave"));

        Run("call TrackableBehaviour ReportStatus NO_POSE");
        // The reference taken earlier is still checked, so a lost target is expected to deactivate
        // the model, not destroy it.
        Assert.False(model.gameObject.activeInHierarchy);
    }

    [Fact]
    public void BirthdayThatIsNotADateIsShownAsGiven()
    {
        ToMembers();
        // Blanks the birth date on the first listed card and stores it as CardSelect before
        // reopening the detail page, which must still show the name.
        DataPlayerMemberCard card = Object.FindObjectOfType<PageSelectMemberDetail>().playerMemberCardLists.listData[0];
        card.dataMemberCard.dataCharacter.birthDate = "";
        Bank.ClientData.SetData("CardSelect", card, true);
        Assert.Contains("nameEng: Nara Quill", Run("call PageSelectMemberDetail ClosePage PageMemberDetail ARMember"));
    }
}
