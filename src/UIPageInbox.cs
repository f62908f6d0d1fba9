/*
 * Lists inbox rows in a scroll view, reusing ItemInboxBar objects. Init hides every bar, then
 * Pooling reactivates the first hidden bar for each record or has CreateItem instantiate the
 * template under the scroll content. SetViewButton marks rows read by id. View, delete-all and
 * back presses go to the page's UnityEvents, and a row's view press carries its id. OpenUI and
 * CloseUI play four animations between the base and finish calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIPageInbox : UIBase
{
    [Serializable]
    public class Data
    {
        public List<ItemInboxBar.Data> listDataItem;
        public Data()
        {
            this.listDataItem = new List<ItemInboxBar.Data>();
        }
    }
    [Serializable]
    public class EventOnButtonViewClick : UnityEvent<string> { }

    public EventOnButtonViewClick OnButtonViewClick;
    public UnityEvent OnButtonDeleteAllClick;
    public UnityEvent OnButtonBackClick;

    public Data dataUI;
    public List<ItemInboxBar> listItemBar;
    public ItemInboxBar item;
    public ScrollRect scrollRect;
    public Animator boxAnim;
    public Animator backAnim;
    public Animator deleteAllAnim;
    public Animator pageNameAnim;


    public void Init(Data _data)
    {
        dataUI = _data;
        // Hiding every bar first frees them for reuse in list order. Bars beyond the new record
        // count stay hidden.
        for (int i = 0; i < listItemBar.Count; i++)
        {
            listItemBar[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < dataUI.listDataItem.Count; i++)
        {
            Pooling(dataUI.listDataItem[i]);
        }
    }
    public void CreateItem(ItemInboxBar.Data _data)
    {
        ItemInboxBar newItem = Instantiate(item);
        newItem.Init(_data);
        // Only new bars get the callback here; reused ones keep theirs.
        newItem.actionViewClick = HandleOnButtonViewClick;
        newItem.transform.SetParent(scrollRect.content.transform);
        // The row is scaled uniformly here.
        newItem.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        listItemBar.Add(newItem);
        // Activated explicitly, matching what Pooling does for reused bars.
        newItem.gameObject.SetActive(true);
    }

    public void Pooling(ItemInboxBar.Data _data)
    {
        bool isNull = false;
        int index = 0;
        for (int i = 0; i < listItemBar.Count; i++)
        {
            if (!listItemBar[i].gameObject.activeSelf)
            {
                listItemBar[i].gameObject.SetActive(true);
                isNull = true;
                index = i;
                break;
            }
        }
        if (isNull)
        {
            listItemBar[index].Init(_data);
        }
        else
        {
            CreateItem(_data);
        }
    }

    /// <summary>
    /// Every bar with a matching id is marked, hidden pooled bars included. An id that matches no
    /// bar changes nothing.
    /// </summary>
    public void SetViewButton(string _idItem)
    {
        for (int i = 0; i < listItemBar.Count; i++)
        {
            if (listItemBar[i].dataItem.id == _idItem)
            {
                listItemBar[i].HandleSetItemBar(true);
            }
        }
    }

    public void HandleOnButtonViewClick(string _id)
    {
        OnButtonViewClick.Invoke(_id);
    }
    public void HandleOnButtonDeleteAllClick()
    {
        OnButtonDeleteAllClick.Invoke();
    }
    public void HandleOnButtonBackClick()
    {
        OnButtonBackClick.Invoke();
    }

    #region OverrideFunctions
    public override void OpenUI(Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        boxAnim.Play("UseEnergyBoxOpen");
        backAnim.Play("BackButtonOpen");
        // The delete-all button uses the collect-all clip names.
        deleteAllAnim.Play("CollectAllButtonOpen");
        pageNameAnim.Play("PageNameImageOpen");
        FinishOpenUI();
    }
    public override void CloseUI(Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        boxAnim.Play("UseEnergyBoxClose");
        backAnim.Play("BackButtonClose");
        deleteAllAnim.Play("CollectAllButtonClose");
        pageNameAnim.Play("PageNameImageClose");
        FinishCloseUI();
    }
    #endregion

}
