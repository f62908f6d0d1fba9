/*
 * Fills a scroll list with reward items. Init hides every existing box. Then, for each data entry
 * in order, Pooling reactivates the first hidden box or instantiates a new item under the scroll
 * content. OpenUI and CloseUI play the box animations around the base class calls.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIGetItem : UIBase
{
    [System.Serializable]
    public class Data
    {
        public Data()
        {
            listDataItem = new List<ItemPrefab.Data>();
        }
        public List<ItemPrefab.Data> listDataItem;
    }

    public Data dataUI;
    public List<ItemPrefab> listBoxItem;
    public UnityEngine.Events.UnityEvent OnButtonOKClick;
    public ItemPrefab item;
    public ScrollRect scrollRect;
    public Animator boxAnim;

    public void Init(Data _data)
    {
        dataUI = _data;
        for (int i = 0; i < listBoxItem.Count; i++)
        {
            listBoxItem[i].gameObject.SetActive(false);
        }
        for(int i = 0; i < dataUI.listDataItem.Count; i++)
        {
            Pooling(dataUI.listDataItem[i]);
        }
    }
    void CreateItem(ItemPrefab.Data _data)
    {
        // New items are scaled to 0.9 on x and y; reused boxes keep their existing scale.
        ItemPrefab itemT = Instantiate(item);
        itemT.Init(_data);
        itemT.transform.SetParent(scrollRect.content.transform);
        itemT.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
        listBoxItem.Add(itemT);
    }
    /// <summary>
    /// Because Init deactivates all boxes first, entries fill reused boxes in list order. For
    /// example, with 2 boxes and 3 entries, the first two entries reuse the boxes and the third is
    /// instantiated.
    /// </summary>
    void Pooling(ItemPrefab.Data _data)
    {
        bool isFind = false;
        int p = 0;
        for (int i = 0; i < listBoxItem.Count;i++)
        {
            if (!listBoxItem[i].gameObject.activeSelf)
            {
                p = i;
                listBoxItem[i].gameObject.SetActive(true);
                isFind = true;
                break;
            }
        }
        if(isFind)
        {
            listBoxItem[p].Init(_data);
        }
        else
        {
            CreateItem(_data);
        }
    }
    public void HandleOnClickOK()
    {
        OnButtonOKClick.Invoke();
    }

    public override void OpenUI(Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        boxAnim.Play("GetItemBoxOpen");
        FinishOpenUI();
    }
    public override void CloseUI(Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        boxAnim.Play("GetItemBoxClose");
        FinishCloseUI();
    }
}
