/*
 * Displays one team box. Init copies a Data record into the labels, fills the fixed card slots in
 * order, and switches between two layouts. Each button handler just raises the matching
 * UnityEvent, so the owning page decides what edit, auto-edit, clear, live or a card tap does; the
 * card-tap event carries the card id string.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;

public class UIBoxTeam : UIBase
{
    [System.Serializable]
    public class EventMouseDown : UnityEvent<string> { }
    [System.Serializable]
    public class Data
    {
        public string _strTeamName = "";
        public int _Mental = 0;
        public float _RPoint = 0;
        public string _strCenterSkill = "";
        public int _CurrentTeam = 0;
        public int _maxTeam = 0;
        public List<UICardMember.Data> listCards = new List<UICardMember.Data>();
    }
    public enum TypeDisplay
    {
        BoxSelectTeam,
        BoxTeam
    }
    /// <summary>
    /// Event
    /// </summary>
    public EventMouseDown OnclickCard;
    public UnityEvent OnclickEdit;
    public UnityEvent OnclickAutoEdit;
    public UnityEvent OnclickClear;
    public UnityEvent OnclickLive;


    /// <summary>
    /// Components
    /// </summary>
    public Image BgBoxTeam;
    public GameObject PenIcon;
    public Image MaxCurrentBot;
    public Image MaxCurrentTop;
    public Button Clear;
    public Button AutoEdit1;
    public Button AutoEdit2;
    public Button Live;
    public Text txtTeamName;
    public Text txtMental;
    public Text txtR;
    public Text txtCenterSkill;
    public Text CurrentTeam;
    public Text maxTeam;

    public Text CurrentTeam2;
    public Text maxTeam2;
    public List<UICardMember> Listcards;
    public GameObject center;



    private TypeDisplay typeDisplay;
    public Data data;

    public void Init(Data _data, TypeDisplay _typeDisplay)
    {
        typeDisplay = _typeDisplay;
        data = _data;

        txtTeamName.text = data._strTeamName;
        txtMental.text = data._Mental.ToString("N0");
        CurrentTeam2.text = data._CurrentTeam.ToString();
        // Both counter pairs are always written, because the layout switch below decides which
        // pair is visible; the second pair's max label has a leading space.
        maxTeam2.text = " /" + data._maxTeam.ToString();
        // N0 prints no decimals and adds group separators, so a float RPoint of 1234.6 shows as
        // 1,235 in an en-US culture.
        txtR.text = data._RPoint.ToString("N0");
        txtCenterSkill.text = data._strCenterSkill;
        maxTeam.text = "/" + data._maxTeam.ToString();
        CurrentTeam.text = data._CurrentTeam.ToString();


        if (data.listCards.Count >= 1)
        {
            center.SetActive(true);
        }
        else { center.SetActive(false); }

        // Slots are filled by position: with 5 slots and 3 cards, slots 0–2 get cards 0–2 and
        // slots 3–4 are hidden, while cards beyond the slot count are not shown at all.
        for (int index = 0; index < Listcards.Count; index++)
        {
            if (index < data.listCards.Count)
            {
                // Team cards are drawn with the passive-skill frame and no point label, so each
                // slot shows its passive icon instead of a level.
                Listcards[index].Init(data.listCards[index], UICardMember.TypeDisplay.Default, UICardMember.TypeFrame.Passive, UICardMember.TypePointShow.none);
                Listcards[index].gameObject.SetActive(true);
            }else
                Listcards[index].gameObject.SetActive(false);
        }

        // BoxSelectTeam shows only MaxCurrentTop, AutoEdit2 and Live among these eight elements;
        // BoxTeam shows exactly the other five, so each element is visible in just one of the two
        // layouts.
        switch (typeDisplay)
        {
            case TypeDisplay.BoxSelectTeam:
                BgBoxTeam.gameObject.SetActive(false);
                PenIcon.gameObject.SetActive(false);
                MaxCurrentBot.gameObject.SetActive(false);
                MaxCurrentTop.gameObject.SetActive(true);
                Clear.gameObject.SetActive(false);
                AutoEdit1.gameObject.SetActive(false);
                AutoEdit2.gameObject.SetActive(true);
                Live.gameObject.SetActive(true);


                break;
            case TypeDisplay.BoxTeam:
                BgBoxTeam.gameObject.SetActive(true);
                PenIcon.gameObject.SetActive(true);
                MaxCurrentBot.gameObject.SetActive(true);
                MaxCurrentTop.gameObject.SetActive(false);
                Clear.gameObject.SetActive(true);
                AutoEdit1.gameObject.SetActive(true);
                AutoEdit2.gameObject.SetActive(false);
                Live.gameObject.SetActive(false);

                break;
        }
    }

    /// <summary>
    /// Forwards the card id unchanged to OnclickCard for the page that owns this box.
    /// </summary>
    public void HandleOnclickCard(string _id)
    {

        OnclickCard.Invoke(_id);
    }
    public void HandleOnclickEdit()
    {
        OnclickEdit.Invoke();
    }
    public void HandleOnclickAutoEdit()
    {
        OnclickAutoEdit.Invoke();
    }
    public void HandleOnclickClear()
    {
        OnclickClear.Invoke();
    }
    public void HandleOnclickLive()
    {
        OnclickLive.Invoke();
    }
}
