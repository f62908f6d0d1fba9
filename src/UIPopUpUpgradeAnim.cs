/*
 * Shows a card level-up animation. Init draws the card at its current level with the confirm
 * button hidden. Opening the popup starts a timed sequence that plays the upgrade effects, redraws
 * the card at the new level and finally reveals the confirm button. FinishOpenUI is overridden to
 * start that sequence, so it runs each time OpenUI completes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIPopUpUpgradeAnim : UIBase
{
    [System.Serializable]
    public class Data
    {
        public UICardMember.Data dataCardMember;
        public int NewLevel;

        public Data()
        {
            dataCardMember = new UICardMember.Data();
            NewLevel = 0;
        }
    }

    public UnityEvent OnClickConfirm;
    public Data data;

    public UICardMember uiCardMain;
    public Button btnConfirm;

    public Animator CardAnim;

    public List<Transform> posPars;

    public void Init(Data _data)
    {
        data = _data;
        this.btnConfirm.gameObject.SetActive(false);

        uiCardMain.Init(data.dataCardMember, UICardMember.TypeDisplay.Default, UICardMember.TypeFrame.Default, UICardMember.TypePointShow.none);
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

    protected override void FinishOpenUI()
    {
        base.FinishOpenUI();
        StartCoroutine(CoolDown());
    }

    public override void CloseUI(System.Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        // Removes both effects the upgrade sequence plays.
        ManagerParticleScript.DestroyPar("ParUpgradeStep1");
        ManagerParticleScript.DestroyPar("ParUpgradeStep2");
        this.FinishCloseUI();
    }

    void ParPlay()
    {
    }

    /// <summary>
    /// Timeline: first effect, card animation and sound at once; second effect and level change at
    /// 3.7 s; redraw at 3.9 s; confirm button at 6.4 s.
    /// </summary>
    IEnumerator CoolDown()
    {
        ManagerParticleScript.PlayParticle("ParUpgradeStep1", this.gameObject.transform, 1f, 20);
        CardAnim.Play("UpgradeCardAnim");
        SoundControlScript.PlaySound("startopengacha");
        yield return new WaitForSeconds(3.7f);
        ManagerParticleScript.PlayParticle("ParUpgradeStep2", this.gameObject.transform, 1f, 25);
        // Writes NewLevel into the card data object held by Data, so any other holder of that
        // object sees the new level too.
        data.dataCardMember.LevelCard = data.NewLevel;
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
