/*
 * Lists coupons that can be selected. Init hides every bar and refills them by position, reusing
 * existing bars and instantiating new ones under the scroll content once those run out. A bar
 * click raises OnButtonUseClick with the coupon id and its current selection. SetUseButton changes
 * a bar's selected look afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIPopupUseItemCoupon : UIBase
{
    [System.Serializable]
    public class EventButtonUseClick : UnityEngine.Events.UnityEvent<string,bool>
    {
    }

    [System.Serializable]
    public class Data
    {
        public Data()
        {
            listDataItem = new List<ItemBarCouponPrefab.Data>();
        }
        public List<ItemBarCouponPrefab.Data> listDataItem;
    }

    public Data dataUI;
    public List<ItemBarCouponPrefab> listItemBar;
    public EventButtonUseClick OnButtonUseClick;
    public UnityEngine.Events.UnityEvent OnButtonBackClick;
    public ItemBarCouponPrefab item;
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
            // Entry i reuses bar i when that bar exists; for example, 4 bars and 2 entries leave
            // bars 2 and 3 hidden.
            if (i < listItemBar.Count)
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

    void CreateItem(ItemBarCouponPrefab.Data _data)
    {
        ItemBarCouponPrefab itemT = Instantiate(item);
        // The callback is set before Init and only on bars created here; reused bars keep their
        // existing callback.
        itemT.actionUseClick = HandleClickUse;
        itemT.Init(_data);
        itemT.transform.SetParent(scrollRect.content.transform);
        itemT.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
        itemT.gameObject.SetActive(true);
        listItemBar.Add(itemT);
    }

    /// <summary>
    /// Updates every bar whose id matches, so duplicate ids all change; an unknown id changes
    /// nothing.
    /// </summary>
    public void SetUseButton(string _idItem, bool _isSelect)
    {
        for(int i=0; i< listItemBar.Count;i++)
        {
            if(listItemBar[i].id == _idItem)
            {
                listItemBar[i].SetUseButton(_isSelect);
            }
        }
    }
    /// <summary>
    /// _isSelect is the bar's state at click time, not a toggled value.
    /// </summary>
    void HandleClickUse(string _id, bool _isSelect)
    {
        OnButtonUseClick.Invoke(_id, _isSelect);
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
