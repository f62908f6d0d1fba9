/*
 * Lists gift rows in a scroll view, reusing GiftItemBar objects. Init hides every bar it holds;
 * then, for each record, Pooling takes the first hidden bar or has CreateItem instantiate the
 * template under the scroll content. Collect, collect-all and back presses are forwarded to the
 * page's UnityEvents, and a row's collect press carries its id. OpenUI and CloseUI play four
 * animations between the base call and the finish call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIPageGift : UIBase
{
    [Serializable]
    public class Data
    {
        public List<GiftItemBar.Data> listDataItem;
        public Data()
        {
            this.listDataItem = new List<GiftItemBar.Data>();
        }
    }
    [Serializable]
    public class EventButtonCollectClick : UnityEvent<string> { }

    public EventButtonCollectClick OnButtonCollectClick;
    public UnityEvent OnButtonBackClick;
    public UnityEvent OnButtonCollectAllClick;

    public Data dataUI;
    public List<GiftItemBar> listGiftItemBar;
    public GiftItemBar item;
    public ScrollRect scrollRect;
    public Animator boxAnim;
    public Animator backAnim;
    public Animator collectAllAnim;
    public Animator pageNameAnim;

    public void Init(Data _data)
    {
        dataUI = _data;
        // Hiding every bar first frees them for reuse in list order. Bars beyond the new record
        // count stay hidden.
        for (int i = 0; i < listGiftItemBar.Count; i++)
        {
            listGiftItemBar[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < dataUI.listDataItem.Count; i++)
        {
            Pooling(dataUI.listDataItem[i]);
        }
    }

    private void CreateItem(GiftItemBar.Data _data)
    {
        var newItem = Instantiate(item);
        newItem.Init(_data);
        // The callback is set only here. Reused bars keep the one they got at creation.
        newItem.actionCollectClick = HandleClickCollect;
        newItem.transform.SetParent(scrollRect.content);
        newItem.transform.localScale = new Vector3(0.7f, 0.7f, 1);

        // Added to the pool so later Init calls can reuse it.
        listGiftItemBar.Add(newItem);
    }

    private void Pooling(GiftItemBar.Data _data)
    {
        bool isNull = false;
        int index = 0;
        for (int i = 0; i < listGiftItemBar.Count; i++)
        {
            if (!listGiftItemBar[i].gameObject.activeSelf)
            {
                // Activated before Init so it is marked as taken for the next record.
                listGiftItemBar[i].gameObject.SetActive(true);
                index = i;
                isNull = true;
                break;
            }
        }
        if (isNull)
        {
            listGiftItemBar[index].Init(_data);
        }
        else
        {
            CreateItem(_data);
        }
    }
    public void HandleClickCollect(string _id)
    {
        OnButtonCollectClick.Invoke(_id);
    }
    public void HandleClickBack()
    {
        OnButtonBackClick.Invoke();
    }
    public void HandleclickCollectAll()
    {
        OnButtonCollectAllClick.Invoke();
    }

    #region StandardOverrideFunctions
    public override void OpenUI(Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        boxAnim.Play("UseEnergyBoxOpen");
        backAnim.Play("BackButtonOpen");
        collectAllAnim.Play("CollectAllButtonOpen");
        pageNameAnim.Play("PageNameImageOpen");
        FinishOpenUI();
    }
    public override void CloseUI(Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        boxAnim.Play("UseEnergyBoxClose");
        backAnim.Play("BackButtonClose");
        collectAllAnim.Play("CollectAllButtonClose");
        pageNameAnim.Play("PageNameImageClose");
        FinishCloseUI();
    }
    #endregion
}
