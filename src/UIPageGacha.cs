/*
 * Gacha page that owns three child views: album selection, the gacha panel and the special-bonus
 * gauge. Each child has its own entry point here that stores its data and forwards it, so the
 * children can be refreshed separately. OpenUI and CloseUI play the panel and gauge animator
 * states around the base calls, and the CALLBACK methods re-raise child clicks as this page's
 * UnityEvents.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIPageGacha : UIBase
{
    /// <summary>
    /// Carries the selected album id string to listeners.
    /// </summary>
    [Serializable]
    public class EventClick : UnityEvent<String> { }
    public EventClick OnSelectAlbum;
    public UnityEvent OnOpenGachaTicketN;
    public UnityEvent OnOpenGachaTicketR;
    public UnityEvent OnOpenGachaTicketSR;
    public UnityEvent OnOpenGachaCashOne;
    public UnityEvent OnOpenGachaCashTen;
    public UnityEvent OnClickFreeSr;
    public UnityEvent OnClickBtnRateGacha;

    /// <summary>
    /// Groups the three child data objects, while the Init methods below take the parts one at a
    /// time.
    /// </summary>
    [Serializable]
    public class Data
    {
        public UI_SelectAlbum.Data dataSelectAlbum;
        public GachaUi.Data dataGacha;
        public GateSpacialBonus.Data dataGateSpBonus;

        public Data()
        {
            dataSelectAlbum = new UI_SelectAlbum.Data();
            dataGacha = new GachaUi.Data();
            dataGateSpBonus = new GateSpacialBonus.Data();
        }
    }

    public UI_SelectAlbum.Data dataSelectAlbum;
    public GachaUi.Data dataGacha;
    public GateSpacialBonus.Data dataGateSpBonus;

    public UI_SelectAlbum uiSelectAlbum;
    public GachaUi uiGacha;
    public GateSpacialBonus uiGateSpBonus;

    /// <summary>
    /// Animator state names. uiGacha and uiGateSpBonus must each carry an Animator that has these
    /// states.
    /// </summary>
    const String ANIM_OPEN = "GachaCardOpen";
    const String SP_OPEN = "SpBonusOpen";

    const String ANIM_CLOSE = "GachaCardClose";
    const String SP_CLOSE = "SpBonusClose";

    public void Init(UI_SelectAlbum.Data _dataSelectAlbum)
    {
        dataSelectAlbum = _dataSelectAlbum;
        uiSelectAlbum.Init(dataSelectAlbum);
    }

    /// <summary>
    /// The type decides which gacha panel GachaUi shows.
    /// </summary>
    public void InitGacha(GachaUi.Data _dataGacha, GachaUi.TypeGacha _typeGacha)
    {
        dataGacha = _dataGacha;
        uiGacha.Init(dataGacha, _typeGacha);
    }

    public void InitGate(GateSpacialBonus.Data _dataGateSpBonus)
    {
        dataGateSpBonus = _dataGateSpBonus;
        uiGateSpBonus.Init(dataGateSpBonus);
    }

    /// <summary>
    /// Calls the base open first, then starts both opening animations, then calls FinishOpenUI.
    /// </summary>
    public override void OpenUI(Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        uiGacha.GetComponent<Animator>().Play(ANIM_OPEN);
        uiGateSpBonus.GetComponent<Animator>().Play(SP_OPEN);
        FinishOpenUI();
    }

    /// <summary>
    /// Mirrors OpenUI with the closing states.
    /// </summary>
    public override void CloseUI(Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        uiGacha.GetComponent<Animator>().Play(ANIM_CLOSE);
        uiGateSpBonus.GetComponent<Animator>().Play(SP_CLOSE);
        FinishCloseUI();
    }

    #region CALLBACK
    /// <summary>
    /// Passes the album id through unchanged.
    /// </summary>
    public void HandleSelectAlbum(String _IdAlbumSelect)
    {
        OnSelectAlbum.Invoke(_IdAlbumSelect);
    }

    public void HandleOpenGachaTicketN()
    {
        OnOpenGachaTicketN.Invoke();
    }
    public void HandleOpenGachaTicketR()
    {
        OnOpenGachaTicketR.Invoke();
    }
    public void HandleOpenGachaTicketSR()
    {
        OnOpenGachaTicketSR.Invoke();
    }
    public void HandleOpenGachaCashOne()
    {
        OnOpenGachaCashOne.Invoke();
    }
    public void HandleOpenGachaCashTen()
    {
        OnOpenGachaCashTen.Invoke();
    }

    public void HandleClickFree()
    {
        OnClickFreeSr.Invoke();
    }
    public void HandleBtnRateGacha()
    {
        OnClickBtnRateGacha.Invoke();
    }
    #endregion
}
