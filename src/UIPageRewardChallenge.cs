/*
 * Fills the challenge reward page: a title, a fixed cleared row and a scrolling list of rank rows.
 * Init shows the cleared row in pink and hides every pooled row. UpdateBoxRank then colors rows by
 * position, reuses pooled rows by index and instantiates the rest under the scroll content. Open
 * and close play the page animator.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIPageRewardChallenge : UIBase
{
    public List<BoxRank> listObjBoxRank;
    public BoxRank prefabBoxRank;
    public ScrollRect scollRect;
    public BoxRank boxRankClear;

    public Animator AnimUIPageRewardChallenge;

    public Text nameTop;
    public Data data;


    [System.Serializable]
    public class Data
    {
        public string _nameTop = "";
        public BoxRank.Data dataBoxRankClear;
        public List<BoxRank.Data> listDataBoxRank;

        public Data()
        {
            listDataBoxRank = new List<BoxRank.Data>();
            dataBoxRankClear = new BoxRank.Data();
        }
    }

    public void Init(Data _data)
    {
        data = _data;
        nameTop.text = data._nameTop;
        // Logs how many items the cleared row holds.
        print("data.dataBoxRankClear " + data.dataBoxRankClear.listDataBoxItem.Count);
        // The cleared row always uses pink, which shows its clear image in place of a rank.
        boxRankClear.Init(data.dataBoxRankClear, BoxRank.eTypeColor.pink);
        if (listObjBoxRank == null)
            listObjBoxRank = new List<BoxRank>();
        else
        {
            for (int i = 0; i < listObjBoxRank.Count; i++)
            {
                listObjBoxRank[i].gameObject.SetActive(false);
            }
        }
        UpdateBoxRank(data.listDataBoxRank);

    }

    void UpdateBoxRank(List<BoxRank.Data> _listDataBoxRankt)
    {
        data.listDataBoxRank = _listDataBoxRankt;
        for (int i = 0; i < data.listDataBoxRank.Count; i++)
        {
            // The pink default is always replaced. With four entries the colors are Yellow, green,
            // white, white.
            BoxRank.eTypeColor typeColor = BoxRank.eTypeColor.pink;
            if (i == 0)
                typeColor = BoxRank.eTypeColor.Yellow;
            else if (i == 1)
                typeColor = BoxRank.eTypeColor.green;
            else
                typeColor = BoxRank.eTypeColor.white;


            // Pooled rows are reused by index; rows beyond the pool size are created.
            if (i < listObjBoxRank.Count)
            {
                listObjBoxRank[i].Init(data.listDataBoxRank[i], typeColor);
                listObjBoxRank[i].gameObject.SetActive(true);
            }
            else
                CreateBoxRanking(data.listDataBoxRank[i], typeColor);
        }
    }

    void CreateBoxRanking(BoxRank.Data _dataBoxRank, BoxRank.eTypeColor _color)
    {
        BoxRank _objBoxRank = Instantiate(prefabBoxRank);
        // Parented to the scroll content. Local scale is then reset to one, because SetParent
        // keeps world scale by default.
        _objBoxRank.transform.SetParent(scollRect.content);
        _objBoxRank.transform.localScale = Vector3.one;
        _objBoxRank.Init(_dataBoxRank, _color);
        listObjBoxRank.Add(_objBoxRank);
        // Activated explicitly, in case the prefab is stored inactive.
        _objBoxRank.gameObject.SetActive(true);
    }

    public override void OpenUI(Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        // The open animation starts after the base open and before FinishOpenUI.
        AnimUIPageRewardChallenge.Play("AnimOpen");
        FinishOpenUI();
    }
    public override void CloseUI(Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        AnimUIPageRewardChallenge.Play("AnimClose");
        FinishCloseUI();
    }




}
