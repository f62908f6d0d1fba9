/*
 * Ranking page. Init shows the player's name and rank, shows the back button only in popup mode,
 * and lays out one BoxRanking per entry in a scroll view. Boxes are pooled in listObjBoxRanking:
 * all are hidden first, then reused by index, and new ones are created only for entries beyond the
 * pool. The pool grows but never shrinks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UI_PageRanking : UIBase
{
    [Serializable]
    public class Data
    {
        public String strName;
        public Int32 ranking;
        public List<BoxRanking.Data> listDataBoxRanking;
        public Boolean isPopup;

        public Data()
        {
            strName = "";
            ranking = 0;
            listDataBoxRanking = new List<BoxRanking.Data>();
            isPopup = false;
        }
    }


    /// <summary>
    /// Private and created on the first Init.
    /// </summary>
    private List<BoxRanking> listObjBoxRanking;
    #region Animation & UI
    public Animator animUI_PageRanking;
    public BoxRanking prefabBoxRanking;
    public ScrollRect scollRect;

    public Text txtName;
    public Text txtRanking;

    #endregion

    #region Data
    public Data data = null;
    public Animator animBtnBack;
    #endregion
    #region Events
    public UnityEvent OnButtonBackClick;
    #endregion

    public void Init(Data _data)
    {
        data = _data;
        txtName.text = data.strName;
        // A rank of zero or less shows "-" instead of a number.
        if(data.ranking > 0)
        {
            txtRanking.text = "Ranking : " + data.ranking.ToString("n0");
        }
        else
        {
            txtRanking.text = "Ranking : " + "-";
        }
        

        // This also decides whether OpenUI and CloseUI animate the back button.
        animBtnBack.gameObject.SetActive(data.isPopup);

        if (listObjBoxRanking == null)
        {
            listObjBoxRanking = new List<BoxRanking>();
        }
        else
        {
            for (int i = 0; i < listObjBoxRanking.Count; i++)
            {
                listObjBoxRanking[i].gameObject.SetActive(false);
            }
        }
        // For example, 5 pooled boxes and 3 entries reuse boxes 0 to 2 and leave 3 and 4 hidden,
        // while 7 entries reuse all 5 and create 2 more.
        UpdateBoxRanking(data.listDataBoxRanking);
    }
    void UpdateBoxRanking(List<BoxRanking.Data> _listDataBoxRanking)
    {
        for (int i = 0; i < _listDataBoxRanking.Count; i++)
        {
            if (i < listObjBoxRanking.Count)
            {
                listObjBoxRanking[i].Init(_listDataBoxRanking[i]);
                listObjBoxRanking[i].gameObject.SetActive(true);
            }
            else
            {
                CreateBoxRanking(_listDataBoxRanking[i]);
            }
        }
    }

    void CreateBoxRanking(BoxRanking.Data _dataBoxRanking)
    {
        BoxRanking _objBoxRanking = Instantiate(prefabBoxRanking);
        // Parented under the scroll content, with its scale reset to one before Init fills it.
        _objBoxRanking.transform.SetParent(scollRect.content);
        _objBoxRanking.transform.localScale = Vector3.one;
        _objBoxRanking.Init(_dataBoxRanking);
        // Added to the pool so that later Init calls reuse it instead of creating another.
        listObjBoxRanking.Add(_objBoxRanking);
        _objBoxRanking.gameObject.SetActive(true);
    }

    #region Open and Close UI
    public override void OpenUI(Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);

        animUI_PageRanking.Play("AnimOpen");
        // The back button is animated only when the last Init left it active, which happens only
        // in popup mode.
        if (animBtnBack.gameObject.activeSelf)
        {
            animBtnBack.Play("BackButtonOpen");
        }
        FinishOpenUI();
    }

    public override void CloseUI(Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        animUI_PageRanking.Play("AnimClose");
        if (animBtnBack.gameObject.activeSelf)
        {
            // Uses the same active check as OpenUI, so the back button closes only if it was
            // opened.
            animBtnBack.Play("BackButtonClose");
        }
        FinishCloseUI();
    }
    public void HandleOnBackClick()
    {
        OnButtonBackClick.Invoke();
    }
    #endregion
}
