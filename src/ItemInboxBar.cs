/*
 * Shows one inbox message row. Init fills the subject and date from a Data record and applies its
 * read state. HandleSetItemBar switches between the read and unread sprite and toggles the red
 * dot. The view handler reports the record id through actionViewClick.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class ItemInboxBar : UIBase
{
    [Serializable]
    public class Data
    {
        public string id;
        public string inboxSubject;
        public string dateTime;
        public bool isRead;
        public Data()
        {
            this.id = "";
            this.inboxSubject = "";
            this.dateTime = "";
            this.isRead = false;
        }
    }

    public Data dataItem;
    public Text inboxSubjectTxt;
    public Text dateTimeTxt;
    public GameObject redDot;
    public Image barImage;
    public Sprite readSprite;
    public Sprite unreadSprite;
    public Action<string> actionViewClick;

    public void Init(Data _data)
    {
        dataItem = _data;
        inboxSubjectTxt.text = dataItem.inboxSubject;

        // There is no empty check here, so dateTime must hold a string that DateTime.Parse
        // accepts. With the default empty value, Parse throws a FormatException.
        dateTimeTxt.text = DateTime.Parse(dataItem.dateTime, null, DateTimeStyles.RoundtripKind).ToString("g");
        HandleSetItemBar(dataItem.isRead);
    }

    /// <summary>
    /// Only the visuals change here; dataItem.isRead keeps its value.
    /// </summary>
    public void HandleSetItemBar(bool _isRead)
    {

        if (_isRead == true)
        {
            redDot.SetActive(false);
            barImage.sprite = readSprite;
        }
        else
        {
            redDot.SetActive(true);
            barImage.sprite = unreadSprite;
        }
    }

    public void HandleOnViewClick()
    {
        if (actionViewClick != null)
        {
            actionViewClick(dataItem.id);
        }
    }
}
