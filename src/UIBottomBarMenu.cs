/*
 * Bottom navigation bar. Each button click is forwarded to an inspector-assigned UnityEvent, and a
 * highlight is moved to the selected button's x position. OpenUI and CloseUI play move-in and
 * move-out animations on animBtm. The highlight is placed on Init and placed again at the end of
 * the frame in which the bar opens.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class UIBottomBarMenu : UIBase
{
    public DataBtm data;

    public UnityEvent OnClickBtnTeam;
    public UnityEvent OnClickBtnGacha;
    public UnityEvent OnClickBtnLobby;
    public UnityEvent OnClickBtnShop;
    public UnityEvent OnClickBtnOther;

    public RectTransform teamBTN;
    public RectTransform gachaBTN;
    public RectTransform lobbyBTN;
    public RectTransform shopBTN;
    public RectTransform otherBTN;
    public RectTransform selectObj;
    public Animator animBtm;

    [Serializable]
    public class DataBtm
    {
        public int indexSelect;

        public DataBtm()
        {
            // The default selection, 2, is the lobby button in _moveSelect.
            indexSelect = 2;
        }
    }

    public void Init(DataBtm _data)
    {
        data = _data;
        _moveSelect();
    }

    public override void OpenUI(Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        animBtm.Play("btmMoveIn");
        // The coroutine defers the repositioning to the end of the frame, while FinishOpenUI runs
        // right away.
        StartCoroutine(_DelayPosition());
        FinishOpenUI();
    }

    public override void CloseUI(Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        animBtm.Play("btmMoveOut");
        // FinishCloseUI is called immediately, without waiting for btmMoveOut to finish.
        FinishCloseUI();
    }

    private IEnumerator _DelayPosition()
    {
        yield return new WaitForEndOfFrame();
        _moveSelect();
    }

    public void _moveSelect()
    {
        // Indices 0 to 4 map to team, gacha, lobby, shop and other, and any other value leaves the
        // highlight where it is. Only x is copied and y is set to 0. For example, index 3 with
        // shopBTN at x 240 puts the highlight at (240, 0).
        switch (data.indexSelect)
        {
            case 0:
                selectObj.localPosition = new Vector2(teamBTN.localPosition.x, 0);
                break;
            case 1:
                selectObj.localPosition = new Vector2(gachaBTN.localPosition.x, 0);
                break;
            case 2:
                selectObj.localPosition = new Vector2(lobbyBTN.localPosition.x, 0);
                break;
            case 3:
                selectObj.localPosition = new Vector2(shopBTN.localPosition.x, 0);
                break;
            case 4:
                selectObj.localPosition = new Vector2(otherBTN.localPosition.x, 0);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The click handlers only forward to their events. They neither change data.indexSelect nor
    /// move the highlight.
    /// </summary>
    public void _OnClickTeam()
    {
        OnClickBtnTeam.Invoke();
    }

    public void _OnClickGacha()
    {
        OnClickBtnGacha.Invoke();
    }

    public void _OnClickLobby()
    {
        OnClickBtnLobby.Invoke();
    }

    public void _OnClickShop()
    {
        OnClickBtnShop.Invoke();
    }

    public void _OnClickOther()
    {
        OnClickBtnOther.Invoke();
    }
}
