/*
 * Controls for the AR page: sound, emotion and share buttons and a size slider. Each handler
 * forwards a UI callback to a serialized UnityEvent. Open and close finish right away, with no
 * animation.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.Events;


public class UIPageARMember : UIBase
{

    public EventClick OnclickSize;
    public UnityEvent OnclickBtnSound;
    public UnityEvent OnclickBtnEmotion;
    public UnityEvent OnclickBtnShare;

    public Button btnSound;
    public Button btnEmotion;
    public Button btnShare;

    public Slider slideSize;

    public Text txtARMode;


    /// <summary>
    /// Puts the slider back to 1, then hides it and disables it through the default arguments.
    /// </summary>
    public void Init()
    {
        this.slideSize.value=1;
        SetSliderSize();
    }
    /// <summary>
    /// _isOn sets visibility and _isEnable sets interactivity; calling with no arguments hides and
    /// disables the button.
    /// </summary>
    public void SetBtnVoice(bool _isOn = false ,bool _isEnable=false)
    {
        btnSound.interactable = _isEnable;
        btnSound.gameObject.SetActive(_isOn);
    }
    public void SetBtnEmotion(bool _isOn = false,bool _isEnable = false)
    {
        btnEmotion.interactable = _isEnable;
        btnEmotion.gameObject.SetActive(_isOn);
    }

    public void SetSliderSize(bool _isOn = false, bool _isEnable = false)
    {
        slideSize.interactable = _isEnable;
        slideSize.gameObject.SetActive(_isOn);
    }


    /// <summary>
    /// The base open runs first, then FinishOpenUI is called straight away because nothing
    /// animates.
    /// </summary>
    public override void OpenUI(Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        FinishOpenUI();
    }
    public override void CloseUI(Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        FinishCloseUI();
    }

    public void HandleOnclickBtnSound()
    {
        OnclickBtnSound.Invoke();
    }

    public void HandleOnclickBtnEmotion()
    {
        OnclickBtnEmotion.Invoke();
    }
    public void HandleOnclickBtnShare()
    {
        OnclickBtnShare.Invoke();
    }

    /// <summary>
    /// This forwards the slider value to OnclickSize unchanged.
    /// </summary>
    public void HandleOnOnclickSize(float _value)
    {
        OnclickSize.Invoke(_value);
    }

    /// <summary>
    /// A concrete serializable subclass lets the float event be assigned in the inspector.
    /// </summary>
    [System.Serializable]
    public class EventClick : UnityEvent<float>
    {

    }
}
