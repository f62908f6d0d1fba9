/*
 * Lists gacha drop rates in a scroll view, one ItemRateGacha row per data entry, and reuses rows
 * across calls. New rows are created under the scroll content when the pool is too small. All rows
 * are hidden when the popup closes, so each opening shows only the rows that Init re-activated.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIPopupRateGacha : UIBase
{
    public ScrollRect scrollRect;
    
    public ItemRateGacha itemRateGacha;
    public Animator animBtnBack;

    List<ItemRateGacha> listItem;
    public UnityEvent OnClickBack;
    
    [System.Serializable]
    public class Data {
        public List<ItemRateGacha.Data> listData;

        public Data() {
            listData = new List<ItemRateGacha.Data>();
        }
        
    }

    private Data data;
    public void Init (Data _data){
        data = _data;

        if (listItem == null) {
            listItem = new List<ItemRateGacha>();
        }

        // Rows beyond the new list keep their old state. They stay hidden because FinishCloseUI
        // hides every row on each close.
        for (int i = 0; i < data.listData.Count; i++) {
            if (i < listItem.Count) {
                listItem[i].Init (data.listData[i]);
                listItem[i].gameObject.SetActive(true);
            }
            else {
                CreateItem(data.listData[i]);
            }
        }
    }

    private void CreateItem(ItemRateGacha.Data _data) {
        ItemRateGacha itemCreate = Instantiate(itemRateGacha);
        itemCreate.Init(_data);

        RectTransform itemRect = itemCreate.GetComponent<RectTransform>();
        itemRect.SetParent(scrollRect.content);
        itemRect.localScale = Vector2.one;

        listItem.Add(itemCreate);
    }

    public override void OpenUI(System.Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        animBtnBack.Play("BackButtonOpen");
        FinishOpenUI();
        
    }

    public override void CloseUI(System.Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        animBtnBack.Play("BackButtonClose");
        FinishCloseUI();
    }

    protected override void FinishCloseUI()
    {
        // Relies on Init having run at least once, since listItem is only created there.
        for (int i = 0; i < listItem.Count; i++) {
            listItem[i].gameObject.SetActive(false);
        }
        // Rows are hidden before the base close finishes.
        base.FinishCloseUI();
    }

    public void HandleBack() {
        OnClickBack.Invoke();
    }
}
