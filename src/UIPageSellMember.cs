/*
 * Page for selling members. Init passes its embedded popup record to UIPopUpSelectMember with lock
 * display, default frame and no point display, then writes the selected count, the maximum and the
 * coin price. Opening and closing play the page's animator clips inside UIBase's open and close
 * flow. SetValue forwards selection changes to the popup. Each Handle method only raises the
 * matching UnityEvent, so the page holds no selling logic of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPageSellMember : UIBase
{
    [System.Serializable]
    public class EventMouseDown : UnityEngine.Events.UnityEvent<string> { }

    [System.Serializable]
    public class EventClick : UnityEngine.Events.UnityEvent<int> { }

    [System.Serializable]
    public class Data
    {
        public int _txtCurentSelect;
        public int _txtMaxSelect;
        public int _txtCoinPrice;
        public UIPopUpSelectMember.Data dataPopUpSelectMember;
        public Data()
        {
            _txtCurentSelect = 0;
            _txtMaxSelect = 0;
            _txtCoinPrice = 0;
            dataPopUpSelectMember = new UIPopUpSelectMember.Data();
        }
    }



    public EventMouseDown OnclickCard;
    public UnityEngine.Events.UnityEvent OnclickSell;
    public UnityEngine.Events.UnityEvent OnclickClearAll;
    public EventClick OnclickSort;




    public Button sell;
    public Button clearAll;

    public Animator AnimSellMember;

    public Text txtCurentSelect;
    public Text txtMaxSelect;


    public Text txtCoinPrice;



    public UIPopUpSelectMember PopUpSelectMemberInit;


    public Data data;
    public void Init(Data _data)
    {
        data = _data;

        // The popup is set up before the counters are written, using the three display options
        // fixed for this page.
        PopUpSelectMemberInit.Init(data.dataPopUpSelectMember, UICardMember.TypeDisplay.Lock, UICardMember.TypeFrame.Default, UICardMember.TypePointShow.none);


        txtCurentSelect.text = data._txtCurentSelect.ToString();
        // Count and maximum are separate texts, so 3 of 10 shows as "3" and "/10".
        txtMaxSelect.text = "/" + data._txtMaxSelect.ToString();

        // "N0" gives a rounded whole number with group separators, so 12000 shows as 12,000.
        txtCoinPrice.text = data._txtCoinPrice.ToString("N0");


    }

    public override void OpenUI(System.Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        AnimSellMember.Play("AnimOpen");
        // FinishOpenUI is called right after the clip starts, without waiting for it to end;
        // CloseUI does the same with FinishCloseUI.
        FinishOpenUI();
    }

    public override void CloseUI(System.Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        AnimSellMember.Play("AnimClose");
        FinishCloseUI();
    }

    public void SetValue(int _index, bool _isActive = true)
    {
        PopUpSelectMemberInit.SetValue(_index, _isActive);
    }

    public void HandleOnclickCard(string _id)
    {
        OnclickCard.Invoke(_id);
    }
    public void HandleOnclickSell()
    {
        OnclickSell.Invoke();
    }
    public void HandleOnclickClearAll()
    {
        OnclickClearAll.Invoke();
    }
    public void HandleOnclickSort(int _id)
    {
        OnclickSort.Invoke(_id);
    }
}
