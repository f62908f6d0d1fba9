/*
 * Plays the card enhancement sequence and shows its result. Init draws the card from
 * dataCardMember[0], and half a second later OnClickToContinute starts the CooldonwAnim coroutine.
 * The coroutine times the sound, the animation and three particle steps over seven seconds. It
 * then either raises the card's EnchanceCard count and redraws it, or plays the failure effect and
 * sets the grey shader value, and finally reveals the confirm button that raises OnClickConfirm.
 * CloseUI destroys the named particles that the sequence spawns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

public class UIPopUpEnchanceAnim : UIBase
{
    [System.Serializable]
    public class Data
    {
        /// <summary>
        /// Only element 0 is read, so Init and the coroutine throw if the list is empty.
        /// </summary>
        public List<UICardMember.Data> dataCardMember;
        /// <summary>
        /// Must be set before Init; the coroutine reads it only to choose the success or failure
        /// branch.
        /// </summary>
        public bool Success;

        public Data()
        {
            dataCardMember = new List<UICardMember.Data>();
            Success = false;
        }
    }

    public UnityEvent OnClickConfirm;
    public Data data;

    public UICardMember uiCardMain;
    public UICardMember uiCardEnchance;
    public UICardMember uiCardAfterEn;

    public Animator CardAnim;

    public Button btnPressToContinute;
    public Button btnConfirm;

    /// <summary>
    /// Particle anchor points; index 1 receives the success effect.
    /// </summary>
    public List<Transform> posPar;

    bool isClick;

    public void Init(Data _data)
    {
        data = _data;
        // Confirm stays hidden until the coroutine ends, so the popup cannot be confirmed
        // mid-animation.
        btnConfirm.gameObject.SetActive(false);
        uiCardAfterEn.gameObject.SetActive(true);
        uiCardAfterEn.Init(data.dataCardMember[0], UICardMember.TypeDisplay.Default, UICardMember.TypeFrame.Default, UICardMember.TypePointShow.none);
        SetShaderColor();
        // Unity's Invoke calls OnClickToContinute by name after 0.5 seconds, so the sequence
        // starts without a press; renaming that method breaks the call.
        Invoke("OnClickToContinute", 0.5f);

    }

    public override void OpenUI(Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        FinishOpenUI();
    }

    public override void CloseUI(Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        ManagerParticleScript.DestroyPar("ParEnchanceStep1");
        ManagerParticleScript.DestroyPar("ParEnchanceStep2");
        ManagerParticleScript.DestroyPar("ParEnchanceStep3");
        ManagerParticleScript.DestroyPar("WinkWink");
        ManagerParticleScript.DestroyPar("PostItDown");
        ManagerParticleScript.DestroyPar("EnFailSmoke");

        FinishCloseUI();
    }

    IEnumerator CooldonwAnim()
    {

        SoundControlScript.PlaySound("enchance",false, -1f);
        ManagerParticleScript.PlayParticle("ParEnchanceStep1", gameObject.transform, 1, 20, false, false);
        CardAnim.Play("AnimPlayEnchance");
        // The three waits total 1.5 + 0.5 + 5 = 7 seconds between the first effect and the
        // outcome.
        yield return new WaitForSeconds(1.5f);
        ManagerParticleScript.PlayParticle("ParEnchanceStep2", gameObject.transform, 1, 21, false, false);
        yield return new WaitForSeconds(0.5f);
        ManagerParticleScript.PlayParticle("ParEnchanceStep3", gameObject.transform, 1, 22, false, false);
        yield return new WaitForSeconds(5f);

        if (data.Success)
        {
            ManagerParticleScript.PlayParticle("WinkWink", uiCardAfterEn.gameObject.transform, 1, 30, false, false);
            ManagerParticleScript.PlayParticle("PostItDown",posPar[1], 1, 0, false, false);
            SoundControlScript.PlaySound("endSRcard", false, -1f);

            // Changes the caller's card data object itself, so the caller sees the incremented
            // value after a success.
            data.dataCardMember[0].EnchanceCard++;
            uiCardAfterEn.Init(data.dataCardMember[0], UICardMember.TypeDisplay.Default, UICardMember.TypeFrame.Default, UICardMember.TypePointShow.none);
            SetShaderColor();
            uiCardAfterEn.gameObject.SetActive(true);
        }
        else
        {
            EnFailPar();
            SetShaderGray();
            uiCardAfterEn.Init(data.dataCardMember[0], UICardMember.TypeDisplay.Default, UICardMember.TypeFrame.Default, UICardMember.TypePointShow.none);
            uiCardAfterEn.gameObject.SetActive(true);
        }


        btnConfirm.gameObject.SetActive(true);


    }

    /// <summary>
    /// Sets _GrayscaleAmount to 0 on the character, rarity, colour and enhancement images, the
    /// level text and every star; SetShaderGray sets the same property to 1 on the same graphics.
    /// </summary>
    public void SetShaderColor()
    {
        uiCardAfterEn.imgCharacter.material.SetFloat("_GrayscaleAmount", 0);
        uiCardAfterEn.imgRarerity.material.SetFloat("_GrayscaleAmount", 0);
        uiCardAfterEn.imgColorCard.material.SetFloat("_GrayscaleAmount", 0);
        uiCardAfterEn.imgEnchance.material.SetFloat("_GrayscaleAmount", 0);
        uiCardAfterEn.txtLevel.material.SetFloat("_GrayscaleAmount", 0);
        for (int i = 0; i < uiCardAfterEn.imgStar.Count; i++)
        {
            uiCardAfterEn.imgStar[i].material.SetFloat("_GrayscaleAmount", 0);
        }
    }


    public void SetShaderGray()
    {
        uiCardAfterEn.imgCharacter.material.SetFloat("_GrayscaleAmount", 1);
        uiCardAfterEn.imgRarerity.material.SetFloat("_GrayscaleAmount", 1);
        uiCardAfterEn.imgColorCard.material.SetFloat("_GrayscaleAmount", 1);
        uiCardAfterEn.imgEnchance.material.SetFloat("_GrayscaleAmount", 1);
        uiCardAfterEn.txtLevel.material.SetFloat("_GrayscaleAmount", 1);
        for (int i = 0; i < uiCardAfterEn.imgStar.Count; i++)
        {
            uiCardAfterEn.imgStar[i].material.SetFloat("_GrayscaleAmount", 1);
        }
    }

    /// <summary>
    /// Hides the continue button so a later press cannot start the sequence again.
    /// </summary>
    public void OnClickToContinute()
    {
        isClick = true;
        StartCoroutine(CooldonwAnim());
        btnPressToContinute.gameObject.SetActive(false);
    }

    public void OnClickConfirmBtn()
    {
        OnClickConfirm.Invoke();
    }

    void TestPlay()
    {
        ManagerParticleScript.PlayParticle("OpenCard", posPar[0], 1, 0, false, false);
        ManagerParticleScript.PlayParticle("PostItDown", posPar[1], 1, 0, false, false);
        ManagerParticleScript.PlayParticle("WinkWink", posPar[0], 1, 0, false, false);
        SoundControlScript.PlaySound("endSRcard",false, -1f);
    }

    void EnFailPar()
    {
        SoundControlScript.PlaySound("enchancefail", false, -1f);
        // Uses the same particle name that CloseUI passes to DestroyPar.
        ManagerParticleScript.PlayParticle("EnFailSmoke", base.gameObject.transform, 1, 25, false,false);
    }

}
