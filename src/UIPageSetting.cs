/*
 * Settings page for sound, music and voice volumes, graphic level, language and frame rate. Init
 * pushes the stored Data into the sliders, then calls the language and frame-rate handlers to show
 * the matching selected buttons. Every handler forwards its value to a serialized UnityEvent. The
 * language and frame-rate handlers also swap each option's selected and unselected buttons, so
 * exactly one of each pair shows as chosen.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIPageSetting : UIBase
{
    [System.Serializable]
    public class Data
    {
        /// <summary>
        /// Slider values, copied into the sliders as they are.
        /// </summary>
        public float soundEffectLevel;
        public float soundMusicLevel;
        public float soundVoiceLevel;
        /// <summary>
        /// 0 selects English and 1 selects Thai; Init ignores any other value.
        /// </summary>
        public int languageSelect;
        public int graphicLevel;
        /// <summary>
        /// 0 selects 30 FPS and 1 selects 60 FPS; Init ignores any other value.
        /// </summary>
        public int framerateSelect;

        public Data()
        {
            graphicLevel = 0;
            soundEffectLevel = 0;
            soundMusicLevel = 0;
            soundVoiceLevel = 0;
            languageSelect = 0;
            framerateSelect = 0;
        }
    }
    public Data data;

    /// <summary>
    /// Setting Slider.value raises onValueChanged when the value changes. Calling a language or
    /// frame-rate handler here also fires its UnityEvent.
    /// </summary>
    public void Init(Data _data)
    {
        data = _data;
        soundEffect.value = data.soundEffectLevel;
        soundMusic.value = data.soundMusicLevel;
        soundVoice.value = data.soundVoiceLevel;
        // The int graphic level is stored as a float slider value.
        sliderGraphic.value = data.graphicLevel;
        // For a value other than 0 or 1, neither handler runs and the buttons keep their earlier
        // state.
        if (data.languageSelect == 0)
            HandleOnClickEng();
        if (data.languageSelect == 1)
            HandleOnClickThai();
        if (data.framerateSelect == 0)
            HandleOnClick30FPS();
        if (data.framerateSelect == 1)
            HandleOnClick60FPS();
    }


    #region IUtgUI

    public override void OpenUI(Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        animUIPageSetting.Play("AnimOpen");
        FinishOpenUI();
    }
    public override void CloseUI(Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        animUIPageSetting.Play("AnimClose");
        FinishCloseUI();
    }
    #endregion

    public EventClick OnClickSoundEffect;
    public EventClick OnclickSoundMusic;
    public EventClick OnclickVoice;
    public EventBtnClick OnClickGraphic;
    public UnityEvent onClickDefault;
    public UnityEvent onClickApply;
    public UnityEvent onClickEng;
    public UnityEvent onClickThai;
    public UnityEvent onClick30FPS;
    public UnityEvent onClick60FPS;

    public Button engUnSelect;
    public Button thaiUnSelect;
    public Button btn30FPSUnSelect;
    public Button btn60FPSUnSelect;
    public Button engSelect;
    public Button thaiSelect;
    public Button btn30FPSSelect;
    public Button btn60FPSSelect;

    public Slider sliderGraphic;
    public Slider soundEffect;
    public Slider soundMusic;
    public Slider soundVoice;

    public Animator animUIPageSetting;

    /// <summary>
    /// CeilToInt rounds up, so 1.2 becomes 2 and 2.0 stays 2.
    /// </summary>
    public void HandleOnClickGraphic(float _LevelGraphic)
    {
        OnClickGraphic.Invoke(Mathf.CeilToInt(_LevelGraphic));
    }
    public void HandleOnClickSoundEffect(float _value)
    {
        OnClickSoundEffect.Invoke(_value);
    }
    public void HandleOnclickSoundMusic(float _value)
    {
        OnclickSoundMusic.Invoke(_value);
    }
    public void HandleOnClickVoice(float _value)
    {
        OnclickVoice.Invoke(_value);
    }
    public void HandleOnClickDefault()
    {
        onClickDefault.Invoke();
    }
    public void HandleOnClickApply()
    {
        onClickApply.Invoke();
    }
    /// <summary>
    /// Shows English as selected and Thai as unselected, then fires onClickEng.
    /// </summary>
    public void HandleOnClickEng()
    {
        engUnSelect.gameObject.SetActive(false);
        engSelect.gameObject.SetActive(true);
        thaiUnSelect.gameObject.SetActive(true);
        thaiSelect.gameObject.SetActive(false);
        onClickEng.Invoke();
    }
    public void HandleOnClickThai()
    {
        thaiUnSelect.gameObject.SetActive(false);
        thaiSelect.gameObject.SetActive(true);
        engUnSelect.gameObject.SetActive(true);
        engSelect.gameObject.SetActive(false);
        onClickThai.Invoke();
    }
    /// <summary>
    /// Both frame-rate handlers set all four buttons, so the result never depends on the previous
    /// state.
    /// </summary>
    public void HandleOnClick30FPS()
    {
        btn30FPSUnSelect.gameObject.SetActive(false);
        btn30FPSSelect.gameObject.SetActive(true);
        btn60FPSUnSelect.gameObject.SetActive(true);
        btn60FPSSelect.gameObject.SetActive(false);
        onClick30FPS.Invoke();
    }
    public void HandleOnClick60FPS()
    {
        btn30FPSUnSelect.gameObject.SetActive(true);
        btn30FPSSelect.gameObject.SetActive(false);
        btn60FPSUnSelect.gameObject.SetActive(false);
        btn60FPSSelect.gameObject.SetActive(true);
        onClick60FPS.Invoke();
    }

    /// <summary>
    /// Float event subclass so that volume listeners can be assigned in the inspector.
    /// </summary>
    [System.Serializable]
    public class EventClick : UnityEvent<float>
    {

    }

    /// <summary>
    /// Int event for the rounded-up graphic level.
    /// </summary>
    [System.Serializable]
    public class EventBtnClick : UnityEvent<int>
    {

    }


}
