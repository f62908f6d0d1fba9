/*
 * Lists energy items to use. Init hides every bar, then fills bars by position, reusing existing
 * bars for the first entries and instantiating new ones under the scroll content for the rest. A
 * bar's use click goes through HandleClickUse to OnButtonUseClick with the item id. The open and
 * close overrides play the box and back button animations.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIPopupUseBottleEnergy : UIBase
{
    [System.Serializable]
    public class EventButtonUseClick : UnityEngine.Events.UnityEvent<string>
    {
    }

    [System.Serializable]
    public class Data
    {
        public Data()
        {
            listDataItem = new List<ItemBarPrefab.Data>();
        }
        public List<ItemBarPrefab.Data> listDataItem;
    }

    public Data dataUI;
    public List<ItemBarPrefab> listItemBar;
    public EventButtonUseClick OnButtonUseClick;
    public UnityEngine.Events.UnityEvent OnButtonBackClick;
    public ItemBarPrefab item;
    public ScrollRect scrollRect;
    public Animator boxAnim;
    public Animator backAnim;

    public void Init(Data _data)
    {
        dataUI = _data;
        for (int i = 0; i < listItemBar.Count; i++)
        {
            listItemBar[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < dataUI.listDataItem.Count; i++)
        {
            // For example, with 2 bars and 3 entries, bars 0 and 1 are initialized again and shown
            // and a third bar is created; any surplus bars stay hidden.
            if (i< listItemBar.Count)
            {
                listItemBar[i].Init(dataUI.listDataItem[i]);
                listItemBar[i].gameObject.SetActive(true);
            }
            else
            {
                CreateItem(dataUI.listDataItem[i]);
            }
        }
    }

    void CreateItem(ItemBarPrefab.Data _data)
    {
        ItemBarPrefab itemT = Instantiate(item);
        // Only bars created here get this callback; Init does not touch actionClickUse, so reused
        // bars keep the callback they already had.
        itemT.actionClickUse = HandleClickUse;
        itemT.Init(_data);
        itemT.transform.SetParent(scrollRect.content.transform);
        itemT.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
        itemT.gameObject.SetActive(true);
        listItemBar.Add(itemT);
    }

    void HandleClickUse(string _id)
    {
        OnButtonUseClick.Invoke(_id);
    }

    public void HandleButtonBackClick()
    {
        OnButtonBackClick.Invoke();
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
