/*
 * Runs a card-reveal popup. Init stores the card list, resets every flag and hides all card
 * widgets; SetCard then lays out either one back card or up to ten face-down slots. After OpenUI,
 * a 1.5 s delay shows the press button, and a press starts CooldonwAnim. That coroutine flips the
 * next unopened slot and passes its data to GetNewCard, whose PopupOpenNewCard coroutine plays the
 * animations, sounds and particles for that card's rarity. The shared counters listcardOpenNow and
 * backcardclose record how many cards are revealed and which slot is current. OnClickToGetNewCard
 * returns to the grid and chains the next reveal, OnClickSkipBtn reveals the rest at once, and
 * OnCLickPress clears effects and raises OnPressContinue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The number of entries in Data picks the mode. One card uses uiCardFull and imgBackCard directly.
/// Two to ten cards use the parallel per-slot lists, indexed by card position.
/// </summary>
public class UIPopUpOpenCard : UIBase
{
    [System.Serializable]
    public class Data
    {
        /// <summary>
        /// Cards in reveal order. Index i here matches listUiCardFull[i], listImgBackCard[i] and
        /// listPos[i].
        /// </summary>
        public List<UI_CardFull.Data> listdataUICardFull;
        /// <summary>
        /// Creating the list here keeps the Count checks in SetCard and the handlers from hitting a
        /// null list on a fresh Data.
        /// </summary>
        public Data()
        {
            listdataUICardFull = new List<UI_CardFull.Data>();
        }
    }
    /// <summary>
    /// Invoked only at the end of CooldonwAnim, in multi-card mode, once the final card is revealed
    /// and isOpenFinishNa is already set.
    /// </summary>
    public UnityEvent OnPressToGetCard;
    /// <summary>
    /// Raised by OnCLickPress after the running reveal is stopped and all particles are cleared.
    /// </summary>
    public UnityEvent OnPressContinue;

    public Data data;
    public UI_CardFull uiCardFull;
    /// <summary>
    /// Front card per slot, indexed by card position in SetCard, PreviewOneCard, CardBackPreview
    /// and SkipOpenCard, so it needs at least as many entries as the data list. SetCard fills each
    /// entry's data, which CooldonwAnim and SkipOpenCard later read back for rarity.
    /// </summary>
    public List<UI_CardFull> listUiCardFull;

    public Transform pos;
    /// <summary>
    /// Per-slot anchors for the slot particles. The code also reads a UI_CardFull from each one to
    /// show its new-card badge, so every entry used needs that component.
    /// </summary>
    public List<Transform> listPos;

    public Image imgYouGotMember;



    public Button btnPress;
    public Button btnContinue;
    public Image imgBackCard;
    public List<Image> listImgBackCard;
    public Image imgFrameCardContinue;
    public Image imgFrameCardGetCard;

    public GameObject bgOpenNewCard;
    public GameObject lineClef;
    public GameObject animObj;

    /// <summary>
    /// Shown at the end of PopupOpenNewCard unless a skip happened; OnClickToGetNewCard and
    /// OnClickSkipBtn hide it again.
    /// </summary>
    public Button btnNewCard;
    public Button btnSkipOpenCard;
    public Animator animNewCard;
    public Animator animNewImageText;
    public Image youGetCard;

    /// <summary>
    /// backCardpos and frontCardpos only serve as particle anchors during the rarity sequences.
    /// </summary>
    public Transform bgPosPar;
    public Transform backCardpos;
    public Transform frontCardpos;

    /// <summary>
    /// Indexed directly by rarity 0 to 3 in PopupOpenNewCard, so it needs four sprites.
    /// </summary>
    public List<Sprite> listSpriteGetCard;

    /// <summary>
    /// Coroutine handles are kept so OnClickSkipBtn and OnCLickPress can stop a reveal that is
    /// still running.
    /// </summary>
    IEnumerator coolDomw;
    IEnumerator openNewPopup;
    IEnumerator skipOpenCard;

    /// <summary>
    /// Number of cards revealed so far, which is also the index of the next card to reveal.
    /// CooldonwAnim adds one per reveal and SkipOpenCard adds one per slot it shows, so it can end
    /// above Count; the checks against it therefore use &gt;=.
    /// </summary>
    int listcardOpenNow;
    /// <summary>
    /// Slot index of the most recently revealed card. CardBackPreview uses it to split fronts from
    /// backs, and PopupOpenNewCard uses it to place the slot particles and the new-card badge.
    /// </summary>
    int backcardclose;

    /// <summary>
    /// Rarity of the last card revealed in multi-card mode. DestroyPar uses it to pick which
    /// particle set to remove. It stays 0 in single-card mode.
    /// </summary>
    int indexRarityCard;
    /// <summary>
    /// True while a multi-card reveal is on screen. OnClickToGetCard will not start another
    /// CooldonwAnim until OnClickToGetNewCard clears it.
    /// </summary>
    bool isGetNewCard;
    /// <summary>
    /// Set by OnClickSkipBtn. It blocks further presses in OnClickToGetCard and keeps btnNewCard
    /// hidden when a reveal sequence ends.
    /// </summary>
    bool isSkipOPenCard;

    bool isOneCard;
    /// <summary>
    /// True in single-card mode from the start of the reveal until 1 s after PopupOpenNewCard ends.
    /// During that window, OnCLickPress ignores clicks unless isOpenFinishNa is already set.
    /// </summary>
    bool isOneCardCheckOpen;

    /// <summary>
    /// Set by PopupOpenNewCard when the card it just revealed was the last one.
    /// </summary>
    public bool isOpenFinishNa;
    /// <summary>
    /// Resets all flags and counters so the same popup can be shown again with new cards. Run it
    /// before the press button becomes clickable, because the handlers read data and the counters.
    /// </summary>
    public void Init(Data _data)
    {
        data = _data;
        btnPress.gameObject.SetActive(false);
        btnContinue.gameObject.SetActive(false);
        imgYouGotMember.gameObject.SetActive(false);
        imgFrameCardGetCard.gameObject.SetActive(true);
        imgFrameCardContinue.gameObject.SetActive(false);
        btnSkipOpenCard.gameObject.SetActive(false);
        animObj.SetActive(false);
        isGetNewCard = false;
        isSkipOPenCard = false;

        isOneCard = false;
        isOneCardCheckOpen = false;

        isOpenFinishNa = false;

        listcardOpenNow = 0;
        indexRarityCard = 0;
        // Hides every slot whatever the new card count is, so slots from a larger earlier batch do
        // not stay visible.
        for (int i = 0; i < listUiCardFull.Count; i++)
        {
            listUiCardFull[i].gameObject.SetActive(false);
            uiCardFull.gameObject.SetActive(false);
            imgBackCard.gameObject.SetActive(false);
            listImgBackCard[i].gameObject.SetActive(false);
        }

        skipOpenCard = SkipOpenCard();
        // Runs last so the layout starts from the freshly reset state.
        SetCard();
    }

    /// <summary>
    /// Sorts by count into three cases. For one card it shows the back card and fills uiCardFull.
    /// For 2 to 10 cards it shows that many slot backs and fills each front card, which Init left
    /// hidden; for example, 3 cards activate listImgBackCard[0..2] and fill listUiCardFull[0..2]. A
    /// count of 0 or above 10 lays out nothing.
    /// </summary>
    public void SetCard()
    {
        if(data.listdataUICardFull.Count == 1)
        {
            isOneCard = true;
            imgBackCard.gameObject.SetActive(true);
            // The idle animation is deferred through Invoke so it runs on a later update, not in
            // the same call that activated imgBackCard. The method is found by name, so renaming
            // TestDelayAnim breaks this call.
            Invoke("TestDelayAnim", 0.001f);
            uiCardFull.Init(data.listdataUICardFull[0], UI_CardFull.TypeDisplay.Default);
            uiCardFull.gameObject.SetActive(true);
            return;

        }

        // Caps the layout at ten cards; the slot lists must have at least that many entries for
        // the largest batch.
        if(data.listdataUICardFull.Count > 1 && data.listdataUICardFull.Count < 11)
        {
            for(int i = 0; i < data.listdataUICardFull.Count; i++)
            {
                listImgBackCard[i].gameObject.SetActive(true);
                listUiCardFull[i].Init(data.listdataUICardFull[i], UI_CardFull.TypeDisplay.Default);
            }
        }




    }
    void TestDelayAnim()
    {
        imgBackCard.GetComponent<Animator>().Play("IdleSkipCard");
    }
    
    /// <summary>
    /// Finishes opening at once, which starts TimeDown, so the press button appears 1.5 s after
    /// OpenUI.
    /// </summary>
    public override void OpenUI(System.Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        FinishOpenUI();
    }

    /// <summary>
    /// Plays the close animation and removes every particle this popup may have spawned, so no
    /// effects carry over into the next opening.
    /// </summary>
    public override void CloseUI(System.Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        GetComponent<Animator>().Play("CloseCardOne");
        ClearParticleOnPage();
        FinishCloseUI();
    }

    /// <summary>
    /// Removes the particle names used by every rarity path plus the shared slot and badge effects.
    /// Each name has to match the one given to PlayParticle for that effect to be removed.
    /// </summary>
    void ClearParticleOnPage()
    {
        ManagerParticleScript.DestroyPar("WoopIn");
        ManagerParticleScript.DestroyPar("OpenCardBigSr");
        ManagerParticleScript.DestroyPar("GlowingBigSr");
        ManagerParticleScript.DestroyPar("WinkWinkParBig");
        ManagerParticleScript.DestroyPar("Glowing");
        ManagerParticleScript.DestroyPar("WinkWink");
        ManagerParticleScript.DestroyPar("OpenCardN");
        ManagerParticleScript.DestroyPar("ParBackCardR");
        ManagerParticleScript.DestroyPar("ParCardR");
        ManagerParticleScript.DestroyPar("ParOpenCardR");
        ManagerParticleScript.DestroyPar("ParBackCardSR");
        ManagerParticleScript.DestroyPar("ParOpenSR");
        ManagerParticleScript.DestroyPar("ParBackOnCard");
        ManagerParticleScript.DestroyPar("ParBackBombSSR");
        ManagerParticleScript.DestroyPar("ParBackBombSSR");
        ManagerParticleScript.DestroyPar("OpenCardSSR");
        ManagerParticleScript.DestroyPar("OpenParOnCard");
        ManagerParticleScript.DestroyPar("ParNewOnCard");
        ManagerParticleScript.DestroyPar("ParOpenSRSmall");
        ManagerParticleScript.DestroyPar("ParOpenSSRSmall");

        ManagerParticleScript.DestroyPar("ParBackCardN");
        ManagerParticleScript.DestroyPar("ParAuraCardN");
        ManagerParticleScript.DestroyPar("ParSoulCardSR");
        ManagerParticleScript.DestroyPar("ParAuraCardSR");
        ManagerParticleScript.DestroyPar("ParWindN");
        ManagerParticleScript.DestroyPar("ParRotateN");
        ManagerParticleScript.DestroyPar("ParWindR");
        ManagerParticleScript.DestroyPar("ParRotateR");
        ManagerParticleScript.DestroyPar("ParRotateSR");
        ManagerParticleScript.DestroyPar("ParWindSR");
        ManagerParticleScript.DestroyPar("ParSSRReady");
        ManagerParticleScript.DestroyPar("ParRoLightCard");
        ManagerParticleScript.DestroyPar("ParRoLightCardN");
        ManagerParticleScript.DestroyPar("ParRoLightCardR");
        ManagerParticleScript.DestroyPar("ParRoLightCardSR");

        ManagerParticleScript.DestroyPar("ParRotateSSR");
        ManagerParticleScript.DestroyPar("ParWindSSR");
        ManagerParticleScript.DestroyPar("LightSSRCard");
        ManagerParticleScript.DestroyPar("LightParangSSR");

        ManagerParticleScript.DestroyPar("ParBackSSRADD");
        ManagerParticleScript.DestroyPar("ParNewTextImage");
    }



    /// <summary>
    /// Starts the delay that shows btnPress only once the base open has finished.
    /// </summary>
    protected override void FinishOpenUI()
    {
        base.FinishOpenUI();
        StartCoroutine(TimeDown());
    }

    /// <summary>
    /// Ignored once every card is revealed or after a skip. It starts a reveal only when none is on
    /// screen; otherwise it only hides the press button and its frame. OnClickToGetNewCard also
    /// calls it directly to chain the next card.
    /// </summary>
    public void OnClickToGetCard()
    {
        if (listcardOpenNow >= data.listdataUICardFull.Count || isSkipOPenCard) return;

        btnPress.gameObject.SetActive(false);
        imgFrameCardGetCard.gameObject.SetActive(false);
        if (!isGetNewCard)
        {
            // The handle is stored so OnClickSkipBtn can stop this coroutine partway through.
            coolDomw = CooldonwAnim();
            StartCoroutine(coolDomw);
        }
    }

    /// <summary>
    /// Dismisses the big reveal. In single-card mode it keeps the card visible and only hides the
    /// next button. In multi-card mode it restores the grid, clears isGetNewCard, removes the
    /// current rarity's particles and, if cards remain, starts the next reveal straight away. For
    /// example, with 3 cards after the second reveal (listcardOpenNow 2, backcardclose 1), fronts 0
    /// and 1 and back 2 are shown, then the third card starts.
    /// </summary>
    public void OnClickToGetNewCard()
    {
        animNewCard.Play("IdleNa");
        animNewImageText.Play("IdleAnim");
        ManagerParticleScript.StopParticle("OpenCardSSR");
        ManagerParticleScript.StopParticle("OpenParOnCard");
        // Placed before the single-card branch so both modes show the continue button after the
        // final card.
        if (listcardOpenNow >= data.listdataUICardFull.Count)
        {
            btnContinue.gameObject.SetActive(true);
        }

        if (isOneCard)
        {
            uiCardFull.gameObject.SetActive(true);
            btnNewCard.gameObject.SetActive(false);
            return;

        }
        GetComponent<Animator>().Play("NewAnimOpenCardGacha");
        CardBackPreview();
        // Cleared before the call to OnClickToGetCard below; otherwise its !isGetNewCard check
        // would stop the next reveal from starting.
        isGetNewCard = false;
        bgOpenNewCard.SetActive(false);
        imgBackCard.gameObject.SetActive(false);
        uiCardFull.gameObject.SetActive(false);
        btnNewCard.gameObject.SetActive(false);
        lineClef.SetActive(false);
        DestroyPar();
        if (listcardOpenNow >= data.listdataUICardFull.Count)
        {
            return;
        }
        OnClickToGetCard();
    }

    /// <summary>
    /// Called by name through Invoke 1 s after the final card's sequence ends. It swaps in the
    /// continue frame and the "you got" image.
    /// </summary>
    void DelayOpenBtnCon()
    {
        animNewImageText.Play("IdleAnim");
        animObj.gameObject.SetActive(false);
        imgFrameCardContinue.gameObject.SetActive(true);
        imgYouGotMember.gameObject.SetActive(true);
    }

    /// <summary>
    /// In single-card mode, clicks are ignored while the reveal is still running. Otherwise it
    /// stops any running reveal sequence, clears every particle and hands control on through
    /// OnPressContinue.
    /// </summary>
    public void OnCLickPress()
    {
        if (isOneCardCheckOpen && !isOpenFinishNa) return;
        if (openNewPopup != null)
        {
            StopCoroutine(openNewPopup);
        }
        ClearParticleOnPage();
        OnPressContinue.Invoke();
    }

    /// <summary>
    /// The skip button is shown only in multi-card mode, once CooldonwAnim starts a reveal. It
    /// silences the reveal sounds, removes the current rarity's particles, stops both coroutines,
    /// resets the animators to idle and restores the grid. It sets isSkipOPenCard before
    /// SkipOpenCard shows every remaining front.
    /// </summary>
    public void OnClickSkipBtn()
    {
        StopSoundPlay();
        DestroyPar();
        // Stopped so the pending steps of CooldonwAnim, including its 4 s tail, do not run after
        // the skip.
        StopCoroutine(coolDomw);
        if (openNewPopup != null)
        {
            StopCoroutine(openNewPopup);
        }
        animNewCard.Play("IdleNa");
        animNewImageText.Play("IdleAnim");
        imgBackCard.GetComponent<Animator>().Play("IdleSkipCard");
        GetComponent<Animator>().Play("NewAnimOpenCardGacha");
        CardBackPreview();
        animObj.SetActive(false);
        isSkipOPenCard = true;
        imgBackCard.gameObject.SetActive(false);
        uiCardFull.gameObject.SetActive(false);
        bgOpenNewCard.SetActive(false);
        listImgBackCard[backcardclose].gameObject.SetActive(false);
        btnSkipOpenCard.gameObject.SetActive(false);
        btnNewCard.gameObject.SetActive(false);
        StartCoroutine(SkipOpenCard());
    }

    /// <summary>
    /// Stops every reveal sound by name, so a skip cuts off whatever sequence was playing.
    /// </summary>
    void StopSoundPlay()
    {
        SoundControlScript.StopSound("openCardNR");
        SoundControlScript.StopSound("openNcard");
        SoundControlScript.StopSound("openCardSR");
        SoundControlScript.StopSound("ParOpenCardR");
        SoundControlScript.StopSound("endSRcard");
        SoundControlScript.StopSound("openCardNewNR");
        SoundControlScript.StopSound("openCardNewSR");      
        SoundControlScript.StopSound("openCardNewSSR");
    }

    /// <summary>
    /// Removes only the particle set tied to indexRarityCard, then the new-card text effect, which
    /// is always removed. A rarity outside 0 to 3 removes only that text effect.
    /// </summary>
    void DestroyPar()
    {
        if (indexRarityCard == 0)
        {
            ManagerParticleScript.DestroyPar("OpenCardN");
            ManagerParticleScript.DestroyPar("ParBackCardN");
            ManagerParticleScript.DestroyPar("ParAuraCardN");
            ManagerParticleScript.DestroyPar("ParWindN");
            ManagerParticleScript.DestroyPar("ParRotateN");
            ManagerParticleScript.DestroyPar("ParSSRReady");
            ManagerParticleScript.DestroyPar("ParRoLightCardN");
        }
        else if (indexRarityCard == 1)
        {
            ManagerParticleScript.DestroyPar("ParBackCardR");
            ManagerParticleScript.DestroyPar("ParCardR");
            ManagerParticleScript.DestroyPar("ParOpenCardR");
            ManagerParticleScript.DestroyPar("ParAuraCardR");
            ManagerParticleScript.DestroyPar("ParWindR");
            ManagerParticleScript.DestroyPar("ParRotateR");
            ManagerParticleScript.DestroyPar("ParSSRReady");
            ManagerParticleScript.DestroyPar("ParRoLightCardR");
        }
        else if (indexRarityCard == 2)
        {
            ManagerParticleScript.DestroyPar("ParBackCardSR");
            ManagerParticleScript.DestroyPar("ParOpenSR");
            ManagerParticleScript.DestroyPar("ParSoulCardSR");
            ManagerParticleScript.DestroyPar("ParAuraCardSR");
            ManagerParticleScript.DestroyPar("ParRotateSR");
            ManagerParticleScript.DestroyPar("ParWindSR");
            ManagerParticleScript.DestroyPar("ParSSRReady");
            ManagerParticleScript.DestroyPar("ParRoLightCardSR");
        }
        else if (indexRarityCard == 3)
        {
            ManagerParticleScript.DestroyPar("ParBackOnCard");
            ManagerParticleScript.DestroyPar("ParBackBombSSR");
            ManagerParticleScript.DestroyPar("OpenCardSSR");
            ManagerParticleScript.DestroyPar("OpenParOnCard");
            ManagerParticleScript.DestroyPar("ParWind");
            ManagerParticleScript.DestroyPar("ParWew");
            ManagerParticleScript.DestroyPar("ParRotate");
            ManagerParticleScript.DestroyPar("ParSSRReady");
            ManagerParticleScript.DestroyPar("ParRotateSSR");
            ManagerParticleScript.DestroyPar("ParWindSSR");
            ManagerParticleScript.DestroyPar("LightSSRCard");
            ManagerParticleScript.DestroyPar("LightParangSSR");
            ManagerParticleScript.DestroyPar("ParRoLightCard");
            ManagerParticleScript.DestroyPar("ParBackSSRADD");
        }
        ManagerParticleScript.DestroyPar("ParNewTextImage");
    }

    /// <summary>
    /// Hides the grid, shows the back card and the big front card filled with this card's data,
    /// then starts the rarity sequence. Its handle is stored so it can be stopped.
    /// </summary>
    public void GetNewCard(UI_CardFull.Data _datacrad)
    {
        animObj.SetActive(true);
        PreviewOneCard();
        imgBackCard.gameObject.SetActive(true);
        uiCardFull.Init(_datacrad, UI_CardFull.TypeDisplay.Default);
        uiCardFull.gameObject.SetActive(true);
        bgOpenNewCard.SetActive(true);
        openNewPopup = PopupOpenNewCard(_datacrad);
        StartCoroutine(openNewPopup);
    }

    /// <summary>
    /// Hides the front and back of every slot up to the card count, leaving only the big reveal
    /// visible.
    /// </summary>
    void PreviewOneCard()
    {
        for (int i = 0; i < data.listdataUICardFull.Count; i++)
        {
            listUiCardFull[i].gameObject.SetActive(false);
            listImgBackCard[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows fronts for slots 0 to backcardclose and backs for the slots after it. For example,
    /// with 5 cards and backcardclose 2, fronts 0, 1 and 2 and backs 3 and 4 are shown. It only
    /// activates objects and leaves hiding to the callers.
    /// </summary>
    void CardBackPreview()
    {
        for(int i = 0; i <= backcardclose; i++)
        {
            listUiCardFull[i].gameObject.SetActive(true);
        }
        for(int i = backcardclose + 1; i < data.listdataUICardFull.Count; i++)
        {
            listImgBackCard[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Waits 0.5 s, then reveals one card. In single-card mode that is card 0. In multi-card mode
    /// it is the card at listcardOpenNow. For example, with listcardOpenNow 2 it rotates back slot
    /// 2, waits 0.3 s, reveals data[2], and leaves listcardOpenNow at 3 and backcardclose at 2.
    /// </summary>
    IEnumerator CooldonwAnim()
    {
        yield return new WaitForSeconds(0.5f);
        if(data.listdataUICardFull.Count == 1)
        {
            GetNewCard( data.listdataUICardFull[0]);
            listcardOpenNow++;
            backcardclose = 0;
            isOneCardCheckOpen = true;
        }
        else if(data.listdataUICardFull.Count > 1)
        {
            btnSkipOpenCard.gameObject.SetActive(true);
            // The break ends the loop after its first pass, so it acts as "if a card remains" and
            // reveals exactly one card per call.
            for (int i = listcardOpenNow; i < data.listdataUICardFull.Count; i++)
            {
                listImgBackCard[i].GetComponent<Animator>().Play("NewRotation");
                yield return new WaitForSeconds(0.3f);
                GetNewCard(data.listdataUICardFull[i]);
                isGetNewCard = true;
                listcardOpenNow++;
                backcardclose = i;
                // Rarity is read from the slot's UI_CardFull data, which SetCard filled, so
                // DestroyPar can later remove the matching effects.
                indexRarityCard = listUiCardFull[i].data.RareRityCard;
                break;
            }
        }
        // After 4 s it checks whether the batch is finished. The completion UI and
        // OnPressToGetCard run only in multi-card mode and only if PopupOpenNewCard has already
        // set isOpenFinishNa by then.
        yield return new WaitForSeconds(4);
        if (listcardOpenNow >= data.listdataUICardFull.Count && !isOneCard)
        {
            if (data.listdataUICardFull.Count == 1)
            {
                StopCoroutine(coolDomw);
            }
            if (isOpenFinishNa)
            {
                btnSkipOpenCard.gameObject.SetActive(false);
                imgYouGotMember.gameObject.SetActive(true);
                imgFrameCardGetCard.gameObject.SetActive(false);
                imgFrameCardContinue.gameObject.SetActive(true);
                btnSkipOpenCard.gameObject.SetActive(false);
                OnPressToGetCard.Invoke();
            }
        }

    }

    /// <summary>
    /// Plays the reveal timeline for the card's rarity. Each branch sets the badge sprite, animates
    /// the back card, adds sound and particles, hides the back and shows the front. For rarity 0
    /// the front appears after 0.2+0.2+0.1+1.5+1+0.6+0.15 = 3.75 s. A shared tail follows: the
    /// new-card badge, the finish flag for the last card, and the next button.
    /// </summary>
    IEnumerator PopupOpenNewCard(UI_CardFull.Data _datacrad)
    {

        // The rarity value picks the branch. A value outside 0 to 3 skips straight to the shared
        // tail.
        if (_datacrad.RareRityCard == 0)
        {
            youGetCard.sprite = listSpriteGetCard[0];
            imgBackCard.GetComponent<Animator>().Play("ReadyOpenCard");
            yield return new WaitForSeconds(0.2f);
            SoundControlScript.PlaySound("openCardNewNR", false);
            yield return new WaitForSeconds(0.2f);
            ManagerParticleScript.PlayParticle("ParWindN", imgBackCard.gameObject.transform, 1f, 10);
            yield return new WaitForSeconds(0.1f);
            ManagerParticleScript.PlayParticle("ParRotateN", imgBackCard.gameObject.transform, 1f);
            ManagerParticleScript.PlayParticle("ParRoLightCardN", imgBackCard.gameObject.transform, 1f);
            yield return new WaitForSeconds(1.5f);
            ManagerParticleScript.PlayParticle("ParSSRReady", imgBackCard.gameObject.transform, 1f, 20);
            yield return new WaitForSeconds(1f);

            imgBackCard.GetComponent<Animator>().Play("ReadyOpenN");
            GetComponent<Animator>().Play("OpenNewCardFilpN");
            SoundControlScript.PlaySound("openCardNR", false);
          
            ManagerParticleScript.PlayParticle("ParAuraCardN", backCardpos.transform, 1f);
            ManagerParticleScript.PlayParticle("ParBackCardN", imgBackCard.gameObject.transform, 1f);
            yield return new WaitForSeconds(0.6f);
            imgBackCard.gameObject.SetActive(false);
            yield return new WaitForSeconds(0.15f);
            ManagerParticleScript.StopParticle("ParAuraCardN");
            uiCardFull.gameObject.SetActive(true);
            animNewCard.Play("OpenNewN");
            SoundControlScript.PlaySound("openNcard", false);
            ManagerParticleScript.PlayParticle("OpenCardN", uiCardFull.transform, 1f);
        }
        else if (_datacrad.RareRityCard == 1)
        {
            youGetCard.sprite = listSpriteGetCard[1];
            imgBackCard.GetComponent<Animator>().Play("ReadyOpenCard");
            yield return new WaitForSeconds(0.4f);
            SoundControlScript.PlaySound("openCardNewNR", false);
            ManagerParticleScript.PlayParticle("ParWindR", imgBackCard.gameObject.transform, 1f, 10);
            yield return new WaitForSeconds(0.1f);
            ManagerParticleScript.PlayParticle("ParRotateR", imgBackCard.gameObject.transform, 1f);
            ManagerParticleScript.PlayParticle("ParRoLightCardR", imgBackCard.gameObject.transform, 1f);
            yield return new WaitForSeconds(1.5f);
            ManagerParticleScript.PlayParticle("ParSSRReady", imgBackCard.gameObject.transform, 1f, 20);
            yield return new WaitForSeconds(1f);

            imgBackCard.GetComponent<Animator>().Play("ReadyOpenR");
            GetComponent<Animator>().Play("OpenNewCardFilpR");
            SoundControlScript.PlaySound("openCardNR", false);
          
            ManagerParticleScript.PlayParticle("ParBackCardR", imgBackCard.gameObject.transform, 1f);
            ManagerParticleScript.PlayParticle("ParAuraCardR", backCardpos.transform, 1f);
            yield return new WaitForSeconds(0.8f);
            imgBackCard.gameObject.SetActive(false);
            yield return new WaitForSeconds(0.15f);
            ManagerParticleScript.StopParticle("ParAuraCardR");
            uiCardFull.gameObject.SetActive(true);
            animNewCard.Play("OpenNewN");
            yield return new WaitForSeconds(0.15f);
            SoundControlScript.PlaySound("openRcard", false);
            ManagerParticleScript.PlayParticle("ParOpenCardR", uiCardFull.transform, 1f);
        }
        else if (_datacrad.RareRityCard == 2)
        {
            youGetCard.sprite = listSpriteGetCard[2];
            imgBackCard.gameObject.SetActive(true);
            imgBackCard.GetComponent<Animator>().Play("ReadyOpenCardSR");
            yield return new WaitForSeconds(0.24f);
            SoundControlScript.PlaySound("openCardNewSR", false);
            yield return new WaitForSeconds(0.16f);
            ManagerParticleScript.PlayParticle("ParWindSR", imgBackCard.gameObject.transform, 1f, 10);
            yield return new WaitForSeconds(0.1f);
            ManagerParticleScript.PlayParticle("ParRotateSR", imgBackCard.gameObject.transform, 1f);
            ManagerParticleScript.PlayParticle("ParRoLightCardSR", imgBackCard.gameObject.transform, 1f);
            yield return new WaitForSeconds(1.85f);
            ManagerParticleScript.PlayParticle("ParSSRReady", imgBackCard.gameObject.transform, 1f, 20);
            yield return new WaitForSeconds(1f);

            // CooldonwAnim sets backcardclose only after GetNewCard returns. This read comes after
            // the branch's first yield, so it sees the index of the card being revealed.
            ManagerParticleScript.PlayParticle("GlowingBigSr", listPos[backcardclose].transform, 1f);
            ManagerParticleScript.PlayParticle("WinkWink", listPos[backcardclose].transform, 1f);
            ManagerParticleScript.PlayParticle("ParOpenSRSmall", listPos[backcardclose].transform, 1f,80);
            imgBackCard.GetComponent<Animator>().Play("ReadyOpenSR");
            GetComponent<Animator>().Play("OpenNewCardFilpSR");
            yield return new WaitForSeconds(0.2f);
            SoundControlScript.PlaySound("openCardSR", false);
            ManagerParticleScript.PlayParticle("ParAuraCardSR", backCardpos.transform, 1f);
            ManagerParticleScript.PlayParticle("ParBackCardSR", imgBackCard.gameObject.transform, 1f);
          
            yield return new WaitForSeconds(1f);
            ManagerParticleScript.PlayParticle("ParSoulCardSR", imgBackCard.gameObject.transform, 1f);
            yield return new WaitForSeconds(1f);
            imgBackCard.gameObject.SetActive(false);
            yield return new WaitForSeconds(0.2f);
            ManagerParticleScript.StopParticle("ParAuraCardSR");
            uiCardFull.gameObject.SetActive(true);
            animNewCard.Play("OpenNewN");
            SoundControlScript.PlaySound("endSRcard", false);
            ManagerParticleScript.PlayParticle("ParOpenSR", uiCardFull.transform, 1f);
        }
        else if (_datacrad.RareRityCard == 3)
        {

            youGetCard.sprite = listSpriteGetCard[3];
            imgBackCard.GetComponent<Animator>().Play("ReadyOpenCardSSR");
            yield return new WaitForSeconds(0.24f);
            SoundControlScript.PlaySound("openCardNewSSR", false);
            yield return new WaitForSeconds(0.16f);
            ManagerParticleScript.PlayParticle("LightSSRCard", imgBackCard.gameObject.transform, 1f);
            ManagerParticleScript.PlayParticle("ParWindSSR", imgBackCard.gameObject.transform, 1f, 10);
            yield return new WaitForSeconds(0.1f);
            ManagerParticleScript.PlayParticle("ParRotateSSR", imgBackCard.gameObject.transform, 1f);
            ManagerParticleScript.PlayParticle("ParRoLightCard", imgBackCard.gameObject.transform, 1f);
            yield return new WaitForSeconds(1.85f);
            ManagerParticleScript.PlayParticle("LightParangSSR", frontCardpos.transform, 1f, 30);
            ManagerParticleScript.PlayParticle("ParSSRReady", imgBackCard.gameObject.transform, 1f, 20);
            yield return new WaitForSeconds(1f);
            ManagerParticleScript.PlayParticle("Glowing", listPos[backcardclose].transform, 2.6f);
            ManagerParticleScript.PlayParticle("WinkWink", listPos[backcardclose].transform, 1f);
            ManagerParticleScript.PlayParticle("ParOpenSSRSmall", listPos[backcardclose].transform, 1f,80);
            imgBackCard.GetComponent<Animator>().Play("ReadyOpenSSr");
            GetComponent<Animator>().Play("OpenNewCardFilp");

            ManagerParticleScript.PlayParticle("ParBackOnCard", imgBackCard.gameObject.transform, 1f);
            yield return new WaitForSeconds(0.4f);
            ManagerParticleScript.PlayParticle("ParBackBombSSR", backCardpos.transform, 1f);
            yield return new WaitForSeconds(1.3f);
            ManagerParticleScript.PlayParticle("ParBackSSRADD", backCardpos.transform, 1f);
            yield return new WaitForSeconds(0.2f);
            ManagerParticleScript.StopParticle("ParBackBombSSR");
            yield return new WaitForSeconds(0.4f);
            imgBackCard.gameObject.SetActive(false);
            yield return new WaitForSeconds(0.1f);
            uiCardFull.gameObject.SetActive(true);
            animNewCard.Play("OpenNewLine");
            ManagerParticleScript.PlayParticle("OpenCardSSR", uiCardFull.transform, 1f);
            ManagerParticleScript.PlayParticle("OpenParOnCard", uiCardFull.transform, 1f,60);
        }

        // The badge goes on the slot at backcardclose, which is 0 in single-card mode.
        if (_datacrad.isNewCard)
        {
            animNewImageText.Play("PlayNewCard");
            listPos[backcardclose].GetComponent<UI_CardFull>().newPic.SetActive(true);
            ManagerParticleScript.PlayParticle("ParNewOnCard", listPos[backcardclose].GetComponent<UI_CardFull>().newPic.transform, 1f);
            yield return new WaitForSeconds(0.5f);
            ManagerParticleScript.PlayParticle("ParNewTextImage", animNewImageText.gameObject.transform, 1f, 10);
        }
        yield return new WaitForSeconds(0.5f);
        // CooldonwAnim has already counted this card, so the two values are equal when this was
        // the last one.
        if (listcardOpenNow >= data.listdataUICardFull.Count)
        {
            isOpenFinishNa = true;

            // Called by name through Invoke, so renaming DelayOpenBtnCon breaks the continue
            // prompt.
            Invoke("DelayOpenBtnCon", 1f);
        }
        yield return new WaitForSeconds(1f);
        // After a skip, SkipOpenCard handles the ending, so the next button stays hidden.
        if (!isSkipOPenCard)
        {
            btnNewCard.gameObject.SetActive(true);
        }
        // Releases the single-card click lock in OnCLickPress 1 s after the sequence ends.
        if (isOneCard)
        {
            yield return new WaitForSeconds(1);
            isOneCardCheckOpen = false;

        }
    }

    /// <summary>
    /// Reveals all remaining slots in one pass. The card that was mid-reveal is already counted, so
    /// the loop starts one slot back. Each slot shows its front, hides its back, gets slot
    /// particles for rarity 2 or 3 and gets its new-card badge if needed. For example, skipping
    /// during the second of 5 cards sets i from 1 to 4 and takes listcardOpenNow from 2 to 6.
    /// </summary>
    IEnumerator SkipOpenCard()
    {
        if (data.listdataUICardFull.Count > 1)
        {
            // If OnClickSkipBtn runs before any card is revealed, listcardOpenNow is 0 and the
            // loop starts at the first card.
            for (int i = Mathf.Max(0, listcardOpenNow - 1); i < data.listdataUICardFull.Count; i++)
            {
                // Rarity 0 and 1 cards get no slot particles when skipped.
                if (listUiCardFull[i].data.RareRityCard != 0 && listUiCardFull[i].data.RareRityCard != 1)
                {
                    if (listUiCardFull[i].data.RareRityCard == 2)
                    {
                        ManagerParticleScript.PlayParticle("GlowingBigSr", listPos[i].transform, 1f);
                        ManagerParticleScript.PlayParticle("WinkWink", listPos[i].transform, 1f);
                        ManagerParticleScript.PlayParticle("ParOpenSRSmall", listPos[i].transform, 1f,80);
                    }
                    else if (listUiCardFull[i].data.RareRityCard == 3)
                    {
                        ManagerParticleScript.PlayParticle("Glowing", listPos[i].transform, 2.6f);
                        ManagerParticleScript.PlayParticle("WinkWink", listPos[i].transform, 1f);
                        ManagerParticleScript.PlayParticle("ParOpenSSRSmall", listPos[i].transform, 1f,80);
                    }
                }
                listUiCardFull[i].gameObject.SetActive(true);
                listImgBackCard[i].gameObject.SetActive(false);
                listcardOpenNow++;
                if (listPos[i].GetComponent<UI_CardFull>().data.isNewCard)
                {
                    listPos[i].GetComponent<UI_CardFull>().newPic.SetActive(true);
                    ManagerParticleScript.PlayParticle("ParNewOnCard", listPos[i].GetComponent<UI_CardFull>().newPic.transform, 1f);
                }
            }
        }
        // After a 1 s pause it shows the continue button and frame; the >= check also covers the
        // count going past the number of cards.
        yield return new WaitForSeconds(1f);
        if (listcardOpenNow >= data.listdataUICardFull.Count)
        {
            btnContinue.gameObject.SetActive(true);
            btnSkipOpenCard.gameObject.SetActive(false);
            imgYouGotMember.gameObject.SetActive(true);
            imgFrameCardGetCard.gameObject.SetActive(false);
            imgFrameCardContinue.gameObject.SetActive(true);
        }
        
    }

    /// <summary>
    /// Delays the press button by 1.5 s so it cannot be clicked while the opening transition plays.
    /// </summary>
    IEnumerator TimeDown()
    {
        yield return new WaitForSeconds(1.5f);
        btnPress.gameObject.SetActive(true);
    }

    IEnumerator TimeDownOne()
    {
        yield return new WaitForSeconds(1f);
        btnPress.gameObject.SetActive(true);
    }
}
