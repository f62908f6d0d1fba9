/*
 * Weekly login reward page. Init writes the week counter, hides every small box and the big box,
 * then places each record. Small boxes are reused by Pooling or instantiated under panel by
 * CreateItem. Back, right and left presses are forwarded to UnityEvents. OpenUI and CloseUI play
 * the box and back button animations between the base and finish calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIPageLoginReward : UIBase
{
    [Serializable]
    public class Data
    {
        public int maxWeek;
        public int currentWeek;
        public List<ItemRewardBox.Data> listDataItem;
        public Data()
        {
            this.listDataItem = new List<ItemRewardBox.Data>();
        }
    }

    public UnityEvent OnButtonBackClick;

    public Data dataUI;
    public List<ItemRewardBox> listItemPanel;
    public ItemRewardBox item;
    public GameObject panel;
    public Animator boxAnim;
    public Animator backAnim;
    public ItemRewardBox bigItem;
    public Text txtWeek;
    public UnityEvent OnButtonRightClick;

    public UnityEvent OnButtonLeftClick;
    public void Init(Data _data)
    {
        dataUI = _data;
        // For example, week 2 of 4 shows "2 / 4".
        txtWeek.text = dataUI.currentWeek + " / " + dataUI.maxWeek;
        // daycount numbers records from 1. Records 1 to 6 go to pooled small boxes; the 7th and
        // any later one each re-init bigItem, so the last of them stays shown. Seven records give
        // six small boxes and one big box.
        int daycount = 0;
        for (int i = 0; i < listItemPanel.Count; i++)
        {
            listItemPanel[i].gameObject.SetActive(false);
        }
        bigItem.gameObject.SetActive(false);
        for (int i = 0; i < dataUI.listDataItem.Count; i++)
        {
            daycount++;
            if (daycount < 7)
            {

                Pooling(dataUI.listDataItem[i]);
            }
            else
            {
                bigItem.Init(dataUI.listDataItem[i]);
                bigItem.SetBigDay(true);
                bigItem.gameObject.SetActive(true);
            }
        }
    }
    private void CreateItem(ItemRewardBox.Data _data)
    {
        var newItem = Instantiate(item);
        newItem.Init(_data);
        newItem.transform.SetParent(panel.transform);
        // The Vector2 converts to a Vector3 with z set to 0.
        newItem.transform.localScale = new Vector2(0.9f, 0.9f);
        listItemPanel.Add(newItem);
        newItem.gameObject.SetActive(true);
    }
    private void Pooling(ItemRewardBox.Data _data)
    {
        bool isNull = false;
        int index = 0;
        for (int i = 0; i < listItemPanel.Count; i++)
        {
            if (!listItemPanel[i].gameObject.activeSelf)
            {
                isNull = true;
                index = i;
                // Activated before Init so this box counts as taken for the next record.
                listItemPanel[i].gameObject.SetActive(true);
                break;
            }
        }
        if (isNull)
        {
            listItemPanel[index].Init(_data);
        }
        else
        {
            CreateItem(_data);
        }
    }
    public void HandleOnBackClick()
    {
        OnButtonBackClick.Invoke();
    }
    public void HandleRightClick()
    {
        OnButtonRightClick.Invoke();
    }
    public void HandleLeftClick()
    {
        OnButtonLeftClick.Invoke();
    }
    public override void OpenUI(Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        boxAnim.Play("UseEnergyBoxOpen");
        backAnim.Play("BackButtonOpen");
        FinishOpenUI();

    }
    public override void CloseUI(Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        boxAnim.Play("UseEnergyBoxClose");
        backAnim.Play("BackButtonClose");
        FinishCloseUI();
    }
}
