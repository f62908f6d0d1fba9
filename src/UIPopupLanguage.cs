/*
 * Language picker popup with EN and TH buttons, each drawn as selected or not. The button handlers
 * only raise OnSelectLanguage with 0 for EN or 1 for TH. The highlight changes only when SetSelect
 * is called, which clears both buttons first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class UIPopupLanguage : UIBase
{

    [System.Serializable]
    public class EventSelectLanguage : UnityEvent<int>
    {
    }

    public Sprite[] spSelects;
    public Image imgBtnEN, imgBtnTH;
    public Text txtTH, txtEN;
    public Animator animUI;

    public UnityEvent OnClickConfirm;

    public EventSelectLanguage OnSelectLanguage;

    public void Init()
    {
        this.ClearSelect();
    }

    /// <summary>
    /// spSelects[0] with black text is the unselected look; spSelects[1] with white text marks the
    /// selected button.
    /// </summary>
    void ClearSelect()
    {
        imgBtnEN.sprite = spSelects[0];
        imgBtnTH.sprite = spSelects[0];
        txtTH.color = Color.black;
        txtEN.color = Color.black;
    }

    public void SetSelect(int _index)
    {
        ClearSelect();
        // 0 selects EN; any other index selects TH.
        if (_index == 0)
        {
            imgBtnEN.sprite = spSelects[1];
            txtEN.color = Color.white;
        }
        else
        {
            imgBtnTH.sprite = spSelects[1];
            txtTH.color = Color.white;
        }
    }

    public void HandleSelectEN()
    {
        this.OnSelectLanguage.Invoke(0);
    }

    public void HandleSelectTH()
    {
        this.OnSelectLanguage.Invoke(1);
    }

    public void HandleOnClickConfirm()
    {
        this.OnClickConfirm.Invoke();
    }

    public override void OpenUI(System.Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        this.animUI.Play("open");
        this.FinishOpenUI();
    }

    public override void CloseUI(System.Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        this.animUI.Play("close");
        this.FinishCloseUI();
    }
}
