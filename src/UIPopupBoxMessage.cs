/*
 * Shows an inbox message popup: subject, formatted time, body text, an action button and a pooled
 * row of attached items. Init fills the texts and labels the button by whether the message is a
 * gift. It then hides every pooled item, and Pooling reactivates the first inactive one or
 * instantiates a new one for each item. Open and close play three animators together.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIPopupBoxMessage : UIBase
{
    [System.Serializable]
    public class Data
    {
        public bool isGiftItem;
        public List<ItemPrefab.Data> listDataItem;
        public string subjectInbox;
        /// <summary>
        /// Parsed in Init with DateTime.Parse and shown in the current culture's short "g" format.
        /// </summary>
        public string dateTime;
        public string messageDetail;

        public Data()
        {
            isGiftItem = false;
            listDataItem = new List<ItemPrefab.Data>();
            subjectInbox = "";
            dateTime = "";
            messageDetail = "";
        }
    }
    public Data dataUI;

    public List<ItemPrefab> listItemInMessage;
    public ItemPrefab item;
    public GameObject itemPanel;
    public Text inboxSubjectTxt;
    public Text dateTimeTxt;
    public Text messageDetailTxt;
    public Text buttonTxt;
    public GameObject button;
    public UnityEvent OnButtonCollectClick;
    public UnityEvent OnButtonBackClick;

    public Animator boxAnim;
    public Animator pageNameAnim;
    public Animator backAnim;

    public void Init(Data _data)
    {
        dataUI = _data;
        inboxSubjectTxt.text = dataUI.subjectInbox;
        // RoundtripKind keeps the time kind stated in the string. Text that Parse cannot read
        // throws FormatException, which stops Init before the items are set up.
        dateTimeTxt.text = DateTime.Parse(dataUI.dateTime, null, DateTimeStyles.RoundtripKind).ToString("g");
        messageDetailTxt.text = dataUI.messageDetail;
        SetButtonText();

        // Hiding everything first lets Pooling find free slots and keeps items from an earlier
        // message hidden.
        for (int i = 0; i < listItemInMessage.Count; i++)
        {
            listItemInMessage[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < dataUI.listDataItem.Count; i++)
        {
            Pooling(dataUI.listDataItem[i]);
        }
    }

    /// <summary>
    /// Init runs before SetParent; the item goes under itemPanel at 0.6 scale and is added to the
    /// pool.
    /// </summary>
    public void CreateItem(ItemPrefab.Data _data)
    {
        ItemPrefab items = Instantiate(item);
        items.Init(_data);
        items.transform.SetParent(itemPanel.transform);
        items.SetItemScale(0.6f);
        listItemInMessage.Add(items);
    }

    /// <summary>
    /// Takes the first inactive pooled item, shows it and initializes it. With three pooled items
    /// and two data items, slots 0 and 1 are reused and slot 2 stays hidden.
    /// </summary>
    public void Pooling(ItemPrefab.Data _data)
    {
        bool isHasObj = false;
        int id = 0;
        for (int i = 0; i < listItemInMessage.Count; i++)
        {
            if (!listItemInMessage[i].gameObject.activeSelf)
            {
                listItemInMessage[i].gameObject.SetActive(true);
                isHasObj = true;
                id = i;
                break;
            }
        }

        // When no pooled item is inactive, a new one is created.
        if (isHasObj == true)
            listItemInMessage[id].Init(_data);
        else
            CreateItem(_data);

    }
    public void HandleOnCollectClick()
    {
        OnButtonCollectClick.Invoke();
    }
    public void HandleOnBackClick()
    {
        OnButtonBackClick.Invoke();
    }

    /// <summary>
    /// Gift messages show "Collect" and all others show "Close"; the same button fires the collect
    /// event either way.
    /// </summary>
    void SetButtonText()
    {
        if (dataUI.isGiftItem)
        {
            buttonTxt.text = "Collect";
        }
        else
        {
            buttonTxt.text = "Close";
        }
    }



    /// <summary>
    /// The three open animations start together after the base open.
    /// </summary>
    public override void OpenUI(Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        boxAnim.Play("UseEnergyBoxOpen");
        pageNameAnim.Play("PageNameImageOpen");
        backAnim.Play("BackButtonOpen");
        FinishOpenUI();
    }

    public override void CloseUI(Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        boxAnim.Play("UseEnergyBoxClose");
        pageNameAnim.Play("PageNameImageClose");
        backAnim.Play("BackButtonClose");
        FinishCloseUI();
    }
}
