/*
 * Shows a popup listing member cards to choose from, reusing card objects across calls. Init
 * writes the counts into the header, hides every pooled card, then UpdateCard reuses or creates
 * one card per data entry. Cards whose id is in listIdCardSelect are marked as selected, and the
 * sort dropdown is rebuilt only when sort entries exist. Card clicks, sort changes and the back
 * button are forwarded as UnityEvents, so the popup holds no selection logic itself. OpenUI and
 * CloseUI play the back button animation only while SetBackBtn has left that button active.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIPopUpSelectMember : UIBase
{
    #region Data
    [System.Serializable]
    public class EventClick : UnityEvent<string>
    {
    }

    [System.Serializable]
    public class EventChoice : UnityEvent<int>
    {
    }

    [System.Serializable]
    public class DataSort
    {
        public int Id;
        public string Name;

        public DataSort()
        {
            Id = 0;
            Name = "";
        }
    }

    [System.Serializable]
    public class Data {
        public List<UICardMember.Data> listDataCard;
        public List<DataSort> listDataSort;
        public int indexCountCard;
        public int indexMaxCard;
        public List<string> listIdCardSelect;

        public Data() {
            listDataCard = new List<UICardMember.Data>();
            listDataSort = new List<DataSort>();
            listIdCardSelect = new List<string>();
            indexCountCard = 0;
            indexMaxCard = 0;
        }
        
    }
    #endregion
    public EventClick OnClick;
    public EventChoice OnClickSort;
    public UnityEvent OnClickBack;

    public Dropdown sort;
    /// <summary>
    /// Pool of card components, created lazily in Init and grown by CreateCard. It never shrinks,
    /// so spare cards are hidden rather than destroyed.
    /// </summary>
    List<UICardMember> listobjCard;
    public Data data;
    public GameObject prefaCard;
    public GameObject boxCard;

    public Text txtCountCard;
    public Text txtMaxCard;
    
    public Animator BackBtn;


    public float sizeCards = 0.7f;
    private int CountSelect;

    public void SetBackBtn(bool _isActive)
    {
        BackBtn.gameObject.SetActive(_isActive);
    }

    public override void OpenUI(System.Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        this.GetComponent<Animator>().Play("UIPopUpOpen");
        if (BackBtn.gameObject.activeSelf)
        {
            BackBtn.Play("BackButtonOpen");
        }
        FinishOpenUI();
    }

    public override void CloseUI(System.Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        this.GetComponent<Animator>().Play("UIPopUpClose");
        if (BackBtn.gameObject.activeSelf)
        {
            BackBtn.Play("BackButtonClose");
        }
        FinishCloseUI();
    }

    private void CreateCard(UICardMember.Data _dataCard, UICardMember.TypeDisplay _typeDisplay, UICardMember.TypeFrame _typeFrame = UICardMember.TypeFrame.Default, UICardMember.TypePointShow _typeShow = UICardMember.TypePointShow.none)
    {
        GameObject newcard = Instantiate(prefaCard, new Vector3(0, 0, 0), Quaternion.identity);
        UICardMember card = newcard.GetComponent<UICardMember>();
        listobjCard.Add(card);
        newcard.transform.SetParent(boxCard.transform);
        // SetParent keeps the world transform by default, which rescales the card relative to
        // boxCard. Setting the scale afterwards makes every card end at sizeCards.
        newcard.GetComponent<RectTransform>().localScale = new Vector3(sizeCards, sizeCards, 1);
        // Clearing runtime listeners before adding one leaves HandleSelect as the only listener
        // this popup subscribes.
        card.OnClickMouseDown.RemoveAllListeners();
        card.OnClickMouseDown.AddListener(HandleSelect);
        card.Init(_dataCard, _typeDisplay, _typeFrame, _typeShow);
        // Selection comes from listIdCardSelect, so a card created for an id in that list appears
        // selected at once.
        card.SetSelectCard(CheckSelectCard(_dataCard.IdCard));
        card.gameObject.SetActive(true);
    }

    /// <summary>
    /// Walks the new list once: index i reuses pooled card i when it exists and otherwise creates a
    /// card. With 3 pooled cards and 5 entries, cards 0 to 2 are re-initialised and two new ones
    /// are made. Pooled cards past the list length are left untouched here, which is why Init hides
    /// them all first.
    /// </summary>
    private void UpdateCard(List<UICardMember.Data> _listDataCard, UICardMember.TypeDisplay _typeDisplay, UICardMember.TypeFrame _typeFrame = UICardMember.TypeFrame.Default, UICardMember.TypePointShow _typeShow = UICardMember.TypePointShow.none)
    {
        data.listDataCard = _listDataCard;
        for (int i = 0; i < data.listDataCard.Count; i++)
        {
            if (i < listobjCard.Count)
            {
                listobjCard[i].Init(data.listDataCard[i], _typeDisplay, _typeFrame, _typeShow);
                listobjCard[i].SetSelectCard(CheckSelectCard(data.listDataCard[i].IdCard));
                listobjCard[i].gameObject.SetActive(true);
            }
            else
            {
                CreateCard(data.listDataCard[i], _typeDisplay, _typeFrame, _typeShow);
            }
        }
    }

    private bool CheckSelectCard(string _IdCard)
    {
        // A membership test by exact string, so an empty selection list marks no card.
        return data.listIdCardSelect.Contains(_IdCard);
    }

    public void HandleSelect(string _PlayerCardId)
    {
        OnClick.Invoke(_PlayerCardId);
    }

    public void HandleValueSort(int _valueSort)
    {
        OnClickSort.Invoke(_valueSort);
    }

    /// <summary>
    /// Sets the dropdown to _index while it is non-interactable, then sets interactivity to
    /// _isActive, so one call can also lock the dropdown on the chosen option.
    /// </summary>
    public void SetValue(int _index, bool _isActive = true)
    {
        sort.interactable = false;
        sort.value = _index;
        sort.interactable = _isActive;
    }
    public void Init(Data _data, UICardMember.TypeDisplay _typeDisplay = UICardMember.TypeDisplay.Default, UICardMember.TypeFrame _typeFrame = UICardMember.TypeFrame.Default, UICardMember.TypePointShow _typeShow = UICardMember.TypePointShow.none)
    {
        data = _data;
        if (listobjCard == null)
        {
            listobjCard = new List<UICardMember>();
        }
        txtCountCard.text = data.indexCountCard.ToString();
        // The max count gets a slash prefix, e.g. 20 shows as "/ 20" beside the current count.
        txtMaxCard.text ="/ "+ data.indexMaxCard.ToString();
        sort.gameObject.SetActive(false);
        for (int i = 0; i < listobjCard.Count; i++)
        {
            listobjCard[i].gameObject.SetActive(false);
        }
        CountSelect = data.listIdCardSelect.Count;
        UpdateCard(data.listDataCard, _typeDisplay, _typeFrame, _typeShow);
        if (data.listDataSort.Count >= 1)
        {
            sort.gameObject.SetActive(true);
            List<string> listOptionName = new List<string>();
            for (int i = 0; i < data.listDataSort.Count; i++)
            {
                listOptionName.Add(data.listDataSort[i].Name);
            }
            // Options are replaced, not appended, so option i names listDataSort[i], and the index
            // passed to HandleValueSort follows that order.
            sort.ClearOptions();
            sort.AddOptions(listOptionName);
        }
    }

    public void HandleClickBack()
    {
        OnClickBack.Invoke();
    }
}
