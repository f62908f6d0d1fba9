/*
 * Fills the enhancement page from a Data object. Init sets up the member popup with locked cards
 * and the selected card, writes the level, price and chance texts, then switches a fixed set of
 * widgets on or off for the with-card or no-card mode. The before and after enhancement levels
 * then pick badge sprites from two sprite lists. Button handlers do nothing beyond raising
 * UnityEvents, and the no-card button reuses the member-selection path with an empty id.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIPageEnhancement : UIBase
{
    public enum TypeDisplay
    {
        Enhancement,
        EnhancementNonCard,
    }

    [Serializable]
    public class Data
    {
        /// <summary>
        /// _beforeEnhance and _nextEnhance are read as 0 to 5: 0 hides the matching badge, and 1 to
        /// 5 pick the sprite at index value minus one.
        /// </summary>
        public int _beforeEnhance;
        public int _nextEnhance;
        public int _beforePower;
        public int _nextPower;
        public int _price;
        public int _chance;
        public UICardMember.Data dataCardSelect;
        public UIPopUpSelectMember.Data dataPopUpSelectMember;
        public Data()
        {
            _beforeEnhance = 0;
            _nextEnhance = 0;
            _beforePower = 0;
            _nextPower = 0;
            _price = 0;
            dataCardSelect = new UICardMember.Data();
            dataPopUpSelectMember = new UIPopUpSelectMember.Data();
        }

    }

    [Serializable]
    public class EventMouseDown : UnityEvent<string> { }
    [Serializable]
    public class EventMouseClick : UnityEvent<int> { }

    #region Unity Ui
    public EventMouseDown OnclickCard;
    public EventMouseDown OnSelectMemberEnhancement;
    public UnityEvent OnclickUnselect;
    public UnityEvent OnclickEnhance;
    public UnityEvent OnclickInfo;
    public EventMouseClick OnclickSort;
    public Button Unselect;
    public Button Enhance;
    public Button EnhanceDe;
    public Button nonCard;
    public Animator AnimEnhancement;
    /// <summary>
    /// Set only by Init and read only there.
    /// </summary>
    TypeDisplay typeDisplay;
    public UICardMember cardSelect;
    public List<Sprite> beforeEnchance;
    public Image imgBeforeEnchance;
    public Image coin;
    public Image iconLeftEn;
    public Image iconLeftLvSkill;
    public List<Sprite> nextEnchance;
    public Image imgNextEnchance;

    public Text beforePower;
    public Text nextPower;
    public Text price;
    public Text chance;
    public Text txtSelectCha;

    public GameObject enhance0;

    public UIPopUpSelectMember PopUpSelectMemberInit;
    #endregion
    public Data data;

    public void Init(Data _data, TypeDisplay _typeDisplay)
    {
        data = _data;
        typeDisplay = _typeDisplay;
        //init
        PopUpSelectMemberInit.Init(data.dataPopUpSelectMember, UICardMember.TypeDisplay.Lock, UICardMember.TypeFrame.Default, UICardMember.TypePointShow.none);
        cardSelect.Init(data.dataCardSelect, UICardMember.TypeDisplay.Default, UICardMember.TypeFrame.Default, UICardMember.TypePointShow.none);
        //Init Data
        beforePower.text = "Lv." + data._beforePower.ToString();
        nextPower.text = "Lv." + data._nextPower.ToString();
        // "N0" uses the current culture's group separator and no decimals, so 12500 shows as
        // "12,500" under an English culture.
        price.text = data._price.ToString("N0");
        // The chance text is written before the switch because EnhancementNonCard overwrites it
        // with "-".
        chance.text = data._chance.ToString() + "%";

        // Both cases set the same widgets, so each mode fully decides their visibility regardless
        // of the previous Init. A typeDisplay outside the two values leaves them as they were.
        switch (typeDisplay)
        {
            case TypeDisplay.Enhancement:
                {
                    txtSelectCha.gameObject.SetActive(false);
                    EnhanceDe.gameObject.SetActive(false);
                    nonCard.gameObject.SetActive(false);
                    imgBeforeEnchance.gameObject.SetActive(true);
                    imgNextEnchance.gameObject.SetActive(true);
                    iconLeftEn.gameObject.SetActive(true);
                    iconLeftLvSkill.gameObject.SetActive(true);
                    beforePower.gameObject.SetActive(true);
                    nextPower.gameObject.SetActive(true);
                    coin.gameObject.SetActive(true);
                    price.gameObject.SetActive(true);
                    enhance0.gameObject.SetActive(true);
                    break;
                }
            // No-card mode hides the level and price parts and shows txtSelectCha, EnhanceDe and
            // nonCard instead.
            case TypeDisplay.EnhancementNonCard:
                {
                    txtSelectCha.gameObject.SetActive(true);
                    EnhanceDe.gameObject.SetActive(true);
                    nonCard.gameObject.SetActive(true);
                    imgBeforeEnchance.gameObject.SetActive(false);
                    imgNextEnchance.gameObject.SetActive(false);
                    iconLeftEn.gameObject.SetActive(false);
                    iconLeftLvSkill.gameObject.SetActive(false);
                    beforePower.gameObject.SetActive(false);
                    nextPower.gameObject.SetActive(false);
                    coin.gameObject.SetActive(false);
                    chance.text = "-";
                    price.gameObject.SetActive(false);
                    enhance0.gameObject.SetActive(false);
                    break;
                }

        }

        // These checks run after the switch, so a level of 1 to 5 re-enables imgBeforeEnchance
        // even in EnhancementNonCard mode. Values above 5 or below 0 leave its visibility and
        // sprite untouched. For example, 3 selects beforeEnchance[2].
        if (data._beforeEnhance == 0)
        {
            imgBeforeEnchance.gameObject.SetActive(false);
        }
        else if (data._beforeEnhance == 1)
        {
            imgBeforeEnchance.gameObject.SetActive(true);
            imgBeforeEnchance.sprite = beforeEnchance[0];
        }
        else if (data._beforeEnhance == 2)
        {
            imgBeforeEnchance.gameObject.SetActive(true);
            imgBeforeEnchance.sprite = beforeEnchance[1];
        }
        else if (data._beforeEnhance == 3)
        {
            imgBeforeEnchance.gameObject.SetActive(true);
            imgBeforeEnchance.sprite = beforeEnchance[2];
        }
        else if (data._beforeEnhance == 4)
        {
            imgBeforeEnchance.gameObject.SetActive(true);
            imgBeforeEnchance.sprite = beforeEnchance[3];
        }
        else if (data._beforeEnhance == 5)
        {
            imgBeforeEnchance.gameObject.SetActive(true);
            imgBeforeEnchance.sprite = beforeEnchance[4];
        }

        // Same mapping for the target level against nextEnchance; for example, 5 selects
        // nextEnchance[4]. Both sprite lists need at least five entries to cover levels up to 5.
        if (data._nextEnhance == 0)
        {
            imgNextEnchance.gameObject.SetActive(false);
        }
        else if (data._nextEnhance == 1)
        {
            imgNextEnchance.gameObject.SetActive(true);
            imgNextEnchance.sprite = nextEnchance[0];
        }
        else if (data._nextEnhance == 2)
        {
            imgNextEnchance.gameObject.SetActive(true);
            imgNextEnchance.sprite = nextEnchance[1];
        }
        else if (data._nextEnhance == 3)
        {
            imgNextEnchance.gameObject.SetActive(true);
            imgNextEnchance.sprite = nextEnchance[2];
        }
        else if (data._nextEnhance == 4)
        {
            imgNextEnchance.gameObject.SetActive(true);
            imgNextEnchance.sprite = nextEnchance[3];
        }
        else if (data._nextEnhance == 5)
        {
            imgNextEnchance.gameObject.SetActive(true);
            imgNextEnchance.sprite = nextEnchance[4];
        }

    }
    public override void OpenUI(Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        // FinishOpenUI runs in the same call right after the clip starts, without waiting for it
        // to finish; CloseUI follows the same order.
        AnimEnhancement.Play("AnimOpen");
        FinishOpenUI();
    }
    public override void CloseUI(Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        AnimEnhancement.Play("AnimClose");
        FinishCloseUI();
    }

    public void HandleSelectMemberEnhancement(string _id)
    {
        OnSelectMemberEnhancement.Invoke(_id);
    }
    /// <summary>
    /// Sends an empty id through HandleSelectMemberEnhancement, so OnSelectMemberEnhancement
    /// listeners get the no-card choice on the same event as a member pick.
    /// </summary>
    public void HandleOnclickNonCard()
    {
        HandleSelectMemberEnhancement("");
    }
    public void HandleOnclickCard(string _id)
    {
        OnclickCard.Invoke(_id);
    }
    public void HandleOnclickUnselect()
    {
        OnclickUnselect.Invoke();
    }
    public void HandleOnclickEnhance()
    {
        OnclickEnhance.Invoke();
    }
    /// <summary>
    /// Forwards the sort option unchanged as an int.
    /// </summary>
    public void HandleOnclickSort(int _id)
    {
        OnclickSort.Invoke(_id);
    }
    public void HandleOnclickInfo()
    {
        OnclickInfo.Invoke();
    }
}
