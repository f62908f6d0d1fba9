/*
 * Drives the name-entry dialog. It shows a default name with a character counter and strips spaces
 * as the text changes. It reports the typed name through OnButtonConfirmClick, or a back press
 * through OnButtonBack. The caller judges the name and reports the outcome back through
 * SetWarning. Open and close play the box animation, plus the back button's animation only while
 * that button is active.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UICreateProducerName : UIBase
{
    // Class and Variables
    [System.Serializable]
    public class Data
    {
        public string nameDefault;

        public Data()
        {
            nameDefault = "";
        }
    }
    public Data dataUI;
    [Serializable] public class EventButtonConfirmClick : UnityEvent<string> { }
    public EventButtonConfirmClick OnButtonConfirmClick;
    public UnityEvent OnButtonBack;

    public Button buttonConfirm;
    public Animator boxAnim;
    public InputField nameInput;

    public Text charLimitText;
    public Text txtWarning;

    public Animator animBackButton;

    // Public Methods
    public void Init(Data _data)
    {
        dataUI = _data;
        nameInput.text = dataUI.nameDefault;
        // The counter is plain text in the form "n / 10". It shows the current length but does not
        // limit input itself.
        charLimitText.text = nameInput.text.Length.ToString() + " / 10";
        txtWarning.gameObject.SetActive(false);

    }

    /// <summary>
    /// Removes every space, so "a b c" becomes "abc" before OnValueChange recomputes the counter
    /// from the stripped text.
    /// </summary>
    void UpdateField()
    {
        string tmpStr = nameInput.text;
        tmpStr = tmpStr.Replace(" ", "");
        nameInput.text = tmpStr;
    }

    // Public Methods
    public void HanedleClickConfirm()
    {
        OnButtonConfirmClick.Invoke(nameInput.text);
    }

    public void HandleBack()
    {
        OnButtonBack.Invoke();
    }

    /// <summary>
    /// _isPass picks only the message color: red on failure, a fixed RGB color otherwise. Either
    /// way, the label is shown and its text replaced.
    /// </summary>
    public void SetWarning(bool _isPass,string _str)
    {
        if ( !_isPass)
        {
            txtWarning.color = Color.red;
        }
        else
        {
            txtWarning.color = new Color ( 0.23529412f, 0.5882353f, 0);
        }
        txtWarning.gameObject.SetActive(true);
        txtWarning.text = _str;
    }

    public override void OpenUI(Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        boxAnim.Play("CreateNameBoxOpen");
        // Checking activeSelf keeps the back button's open animation from playing while
        // SetEnableBackButton has it hidden.
        if (animBackButton.gameObject.activeSelf)
        {
            animBackButton.Play("BackButtonOpen");
        }
        FinishOpenUI();
    }

    public void SetEnableBackButton (bool _isEnable)
    {
        if (_isEnable)
        {
            animBackButton.gameObject.SetActive(true);
        }
        else
        {
            animBackButton.gameObject.SetActive(false);
        }
    }

    public override void CloseUI(Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        boxAnim.Play("CreateNameBoxClose");
        if (animBackButton.gameObject.activeSelf)
        {
            animBackButton.Play("BackButtonClose");
        }
        FinishCloseUI();

    }


    public void OnValueChange ()
    {
        UpdateField();
        charLimitText.text = nameInput.text.Length.ToString() + " / 10";

    }

}
