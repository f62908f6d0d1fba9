/*
 * Shows a page of dropped cards. _Init fills card slots face down, up to uicardlist.Count of them.
 * _SetCard reveals the face-up view and its OK button, either when OpenUI runs with OpenAllow true
 * or when continue is clicked. Clicks are relayed to the OnClickContinue and OnClickOk UnityEvents
 * for outside listeners.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.Events;

public class UIPageDropCard : UIBase
{
    [Serializable]
    public class Data
    {
        public List<UICardMember.Data> listDataUICardMember;
        public Data()
        {
            listDataUICardMember = new List<UICardMember.Data>();
        }
    }
    public Data data;
    public List<UICardMember> uicardmember;
    #region Unity UI
    public UnityEvent OnClickContinue;
    public UnityEvent OnClickOk;

    public GameObject BackCard;
    public GameObject ShowCard;
    public GameObject Okbtn;
    public bool OpenAllow;

    public List<GameObject> uicardlist;

    public Animator AnimOpenCard;
    public Animator AnimOkbtn;
    public Animator AnimBack;

    #endregion

    public void _Init(Data _data)
    {
        data = _data;
        // _Init clears the flag, so OpenUI flips the cards straight away only if OpenAllow is set
        // true after _Init.
        OpenAllow = false;
        BackCard.SetActive(true);
        ShowCard.SetActive(false);
        Okbtn.SetActive(false);
        _SetDropCard();
    }
    void _SetDropCard()
    {
        // Every slot is hidden first, so slots left over from an earlier, longer list do not stay
        // visible.
        for (int i = 0; i < uicardlist.Count; i++)
        {
            uicardlist[i].SetActive(false);
        }
        for (int i = 0; i < data.listDataUICardMember.Count; i++)
        {
            // uicardmember[i] and uicardlist[i] are paired by index. When the list holds more
            // entries than there are slots, no slot is filled at all; for example, 6 entries and 5
            // slots show nothing.
            if (data.listDataUICardMember.Count <= uicardlist.Count)
            {
                uicardmember[i].Init(data.listDataUICardMember[i], UICardMember.TypeDisplay.Default, UICardMember.TypeFrame.Default, UICardMember.TypePointShow.none);
                uicardlist[i].SetActive(true);
            }
        }

    }
    void _SetCard()
    {
        BackCard.SetActive(false);
        ShowCard.SetActive(true);
        Okbtn.SetActive(true);
        StartCoroutine(_DelayAnim());
    }

    void _SetAnim()
    {
        int _All = data.listDataUICardMember.Count;
        int _MiddleCard = (data.listDataUICardMember.Count / 2);
    }
    IEnumerator _DelayAnim()
    {
        // Waits for the end of the frame in which ShowCard and Okbtn were activated before playing
        // their move-in clips.
        yield return new WaitForEndOfFrame();
        AnimOpenCard.Play("AnimShowCardMoveIn");
        AnimOkbtn.Play("AnimOkBtnMoveIn");
    }

    public override void OpenUI(Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        AnimBack.Play("AnimBackMoveIn");
        if (OpenAllow)
        {
            _SetCard();
        }
        FinishOpenUI();
    }
    public override void CloseUI(Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        AnimOkbtn.Play("AnimOkBtnMoveOut");
        AnimOpenCard.Play("AnimShowCardMoveOut");
        FinishCloseUI();
    }
    public void _HandleOnClickContinue()
    {
        _SetCard();
        OnClickContinue.Invoke();
    }
    public void _HandleOnclickOk()
    {
        OnClickOk.Invoke();
    }
}
