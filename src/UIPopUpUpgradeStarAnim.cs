/*
 * Shows a card star-upgrade animation. Init draws the card as it is with the confirm button
 * hidden. Opening the popup starts, through the overridden FinishOpenUI, a timed sequence of
 * particles, background fades and the card animation. Partway through, the sequence adds a star
 * and redraws the card, then reveals the confirm button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIPopUpUpgradeStarAnim : UIBase
{
    [System.Serializable]
    public class Data
    {
        public UICardMember.Data dataCardMember;

        public Data()
        {
            dataCardMember = new UICardMember.Data();
        }
    }

    public UnityEvent OnClickConfirm;
    public Data data;

    public UICardMember uiCardMain;
    public Button btnConfirm;
    public Animator CardAnim;
    public Animator bg;

    public List<Transform> posPars;

    public void Init(Data _data)
    {
        data = _data;
        this.btnConfirm.gameObject.SetActive(false);

        uiCardMain.Init(data.dataCardMember, UICardMember.TypeDisplay.Default, UICardMember.TypeFrame.Default, UICardMember.TypePointShow.none);
    }

    protected override void FinishOpenUI()
    {
        base.FinishOpenUI();
        StartCoroutine(CoolDown());
    }
    public void AnimUpgrade()
    {
        this.CardAnim.Play("UpgradeCardAnim");
    }

    public override void OpenUI(System.Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);

        this.FinishOpenUI();
    }

    public override void CloseUI(System.Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        // Removes both effects the star sequence plays.
        ManagerParticleScript.DestroyPar("ParStarUpgradeStart");
        ManagerParticleScript.DestroyPar("ParUpgradeFinish");
        this.FinishCloseUI();
    }

    void ParPlay()
    {
    }

    /// <summary>
    /// Timeline: start effect, background fade and card animation at once; star added and finish
    /// fade at 3.7 s; redraw at 3.9 s; confirm button at 6.4 s.
    /// </summary>
    IEnumerator CoolDown()
    {
        ManagerParticleScript.PlayParticle("ParStarUpgradeStart", this.gameObject.transform, 1f, 20);

        bg.Play("AnimFadeBgUpGradeStar");
        CardAnim.Play("UpgradeCardAnim");

        SoundControlScript.PlaySound("startopengacha");
        yield return new WaitForSeconds(3.7f);
        ManagerParticleScript.PlayParticle("ParUpgradeFinish", this.gameObject.transform, 1f, 2);
        // Adds one star to the card data object on each run, so reopening with the same Data adds
        // another star.
        data.dataCardMember.StarCard += 1;
        bg.Play("AnimFadeBgUpGradeFinish");
        yield return new WaitForSeconds(0.2f);
        uiCardMain.Init(data.dataCardMember, UICardMember.TypeDisplay.Default, UICardMember.TypeFrame.Default,UICardMember.TypePointShow.none);
        SoundControlScript.PlaySound("endSRcard");
        yield return new WaitForSeconds(2.5f);
        this.btnConfirm.gameObject.SetActive(true);
    }

    public void OnClickConfirmBtn()
    {
        this.OnClickConfirm.Invoke();
    }

}
