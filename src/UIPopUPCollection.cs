/*
 * Shows a collection popup as a grid of full card views with an optional sort dropdown. Init first
 * hides every card object already created. UpdateCard then walks the new data list,
 * re-initialising existing card objects by position and instantiating the prefab only for the
 * extra entries, so card objects are reused across calls and never destroyed. Card taps and sort
 * choices are forwarded out through UnityEvents carrying the card id or the chosen index.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class UIPopUpCollection : UIBase
{


    #region Event

    [System.Serializable]
    public class EventClick : UnityEvent<string> { }
    [System.Serializable]
    public class EventChoice : UnityEvent<int> { }

    public EventClick OnClick;
    public EventChoice OnClickSort;
    public Dropdown sort;
    #endregion

    #region DataDisPlay
    [System.Serializable]
    public class DataSort
    {
        public int Id = 0;
        public string Name = "";
    }

    [System.Serializable]
    public class Data
    {
        public List<UI_CardFull.Data> listDataCard = new List<UI_CardFull.Data>();
        public List<DataSort> listDataSort = new List<DataSort>();
    }

    /// <summary>
    /// Holds the created card views in creation order; Init creates the list on first use, and it
    /// must exist before UpdateCard or CreateCard run.
    /// </summary>
    List<UI_CardFull> listobjCard;
    #endregion
    #region Varibles

    public UnityEvent onClickBackBtn;
    public Data data;
    public GameObject prefaCard;

    public GameObject boxCard;
    public Animator btnBack;
    /// <summary>
    /// Uniform scale applied to each newly instantiated card, so 0.5 draws cards at half their
    /// prefab size.
    /// </summary>
    public float sizeCards = 0.5f;
    #endregion
    #region  Method
    /// <summary>
    /// Open anim UI
    /// </summary>
    public override void OpenUI(System.Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        GetComponent<Animator>().Play("UIPopUpOpen");
        btnBack.Play("BackButtonOpen");

        // FinishOpenUI is called right after the animations start, without waiting for them to
        // end.
        FinishOpenUI();
    }

    /// <summary>
    /// Close anim UI
    /// </summary>
    public override void CloseUI(System.Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);

        GetComponent<Animator>().Play("UIPopUpClose");
        btnBack.Play("BackButtonClose");
        FinishCloseUI();
    }
    void CreateCard(UI_CardFull.Data _dataCard, UI_CardFull.TypeDisplay _typeDisplay)
    {

        GameObject obj = Instantiate(prefaCard, new Vector3(0, 0, 0), Quaternion.identity);


        UI_CardFull _obj_tmp = obj.GetComponent<UI_CardFull>();
        listobjCard.Add(_obj_tmp);
        // SetParent keeps the world transform by default, so the scale is set afterwards to make
        // sizeCards the card's final local scale.
        obj.transform.SetParent(boxCard.transform);

        obj.GetComponent<RectTransform>().localScale = new Vector3(sizeCards, sizeCards, 1);


        // Clearing the listeners first means the card reports clicks only through HandleSelect.
        _obj_tmp.OnClickMouseDown.RemoveAllListeners();
        _obj_tmp.OnClickMouseDown.AddListener(HandleSelect);


        _obj_tmp.Init(_dataCard, _typeDisplay);
        _obj_tmp.gameObject.SetActive(true);
    }

    void UpdateCard(List<UI_CardFull.Data> _listDataCard, UI_CardFull.TypeDisplay _typeDisplay)
    {
        data.listDataCard = _listDataCard;

        // With three pooled cards and five entries, cards 0–2 are reused and two new ones are
        // created; with five pooled cards and three entries, the last two stay hidden from Init.
        for (int index = 0; index < data.listDataCard.Count; index++)
        {
            if (index < listobjCard.Count)
            {
                listobjCard[index].Init(data.listDataCard[index], _typeDisplay);
                listobjCard[index].gameObject.SetActive(true);
            }
            else
                CreateCard(data.listDataCard[index], _typeDisplay);
        }
    }

    public void HandleSelect(string _PlayerCardId)
    {
        print(_PlayerCardId);
        OnClick.Invoke(_PlayerCardId);
    }
    public void HandleValueSort(int _valueSort)
    {
        OnClickSort.Invoke(_valueSort);
    }
    /// <summary>
    /// Selects option _index in the dropdown, then leaves it interactable or not according to
    /// _isActive.
    /// </summary>
    public void SetValue(int _index, bool _isActive = true)
    {
        sort.interactable = false;
        sort.value = _index;
        sort.interactable = _isActive;
    }
    /// <summary>
    /// Init Popup UI this
    /// </summary>
    /// <param name="_data"></param>
    /// <param name="_typeDisplay"></param>
    public void Init(Data _data, UI_CardFull.TypeDisplay _typeDisplay = UI_CardFull.TypeDisplay.Default)
    {
        data = _data;

        if (listobjCard == null)
        {
            listobjCard = new List<UI_CardFull>();
        }

        sort.gameObject.SetActive(false);

        for (int index = 0; index < listobjCard.Count; index++)
        {
            listobjCard[index].gameObject.SetActive(false);
        }

        UpdateCard(data.listDataCard, _typeDisplay);

        // The dropdown is shown only when sort entries exist. Its options are replaced by the
        // entries' names in list order, so an option index matches the position in listDataSort,
        // not DataSort.Id.
        if(data.listDataSort.Count >= 1)
        {
            sort.gameObject.SetActive(true);
            List<string> _name = new List<string>();

            for (int index = 0; index < data.listDataSort.Count; index++)
            {
                _name.Add(data.listDataSort[index].Name);
           
            }
            sort.ClearOptions();
            sort.AddOptions(_name);
        }

    
    }

    public void _HandleOnClickBackBtn()
    {
        onClickBackBtn.Invoke();
    }
    #endregion
}
