/*
 * Edits audio, graphics, language and frame rate settings. Current values load from stored data or
 * defaults into the pending set fields and the UI, and each click handler changes only its pending
 * value. Apply saves all six values and applies quality, frame rate and volumes. If the page
 * closes without Apply, the stored graphic level is applied to the quality settings again.
 */
using UnityEngine;
using UnityEngine.UI;

public class PageSetting : PageBase
{
    #region ATTRIBUTE

    private UIPageSetting uiPageSetting;
    public UIPageSetting.Data dataUi;

    /// <summary>
    /// Defaults serve both as fallbacks for missing stored values and for the Default button.
    /// </summary>
    private float defaultSE = 0.5f;
    private float defaultSM = 0.5f;
    private float defaultVoice = 0.5f;
    private int defaultGrap = 2;
    private int defaultLang = 1;
    /// <summary>
    /// Never assigned, so it is 0, which is the 30 FPS option.
    /// </summary>
    private int defaultFPS;

    // data
    public float setSE;
    public float setSM;
    public float setVoice;
    public int setGrap;
    public int setLang;
    public int setFPS;

    /// <summary>
    /// Set only by Apply and reset only in Init, so after one Apply in a visit, closing no longer
    /// restores the graphic level.
    /// </summary>
    private bool isConfirm;


    #endregion

    #region FUNCTION Initialize.
    public override void Init()
    {
        base.Init();
        
        uiPageSetting = uiBase.GetComponent<UIPageSetting>();
        isConfirm = false;
        LoadData();
    }

    private void LoadData()
    {
        dataUi = new UIPageSetting.Data();
        setSE = MemoryData.LoadDataFloat("soundEffect", defaultSE);
        setSM = MemoryData.LoadDataFloat("soundMusic", defaultSM);
        setVoice = MemoryData.LoadDataFloat("voice", defaultVoice);
        setGrap = MemoryData.LoadDataInt("graphic", defaultGrap);
        setLang = MemoryData.LoadDataInt("language", defaultLang);
        setFPS = MemoryData.LoadDataInt("framerate", defaultFPS);

        dataUi.graphicLevel = setGrap;
        dataUi.languageSelect = setLang;
        dataUi.soundEffectLevel = setSE;
        dataUi.soundMusicLevel = setSM;
        dataUi.soundVoiceLevel = setVoice;
        dataUi.framerateSelect = setFPS;

        uiPageSetting.Init(dataUi);

        OpenPage();
    }
    public void HandleClickSoundEffect(float _level)
    {
        setSE = _level;
    }

    public void HandleClickVoice(float _level)
    {
        setVoice = _level;
    }

    public void HandleClickMusic(float _level)
    {
        setSM = _level;
    }

    public void HandleClickGraphic(int _level)
    {
        SoundControlScript.PlaySound("selectsetting");
        setGrap = _level;
    }

    /// <summary>
    /// Resets the pending values and redraws the UI, but nothing is saved or applied until Apply.
    /// </summary>
    public void HandleClickdefault()
    {
        setSE = defaultSE;
        setSM = defaultSM;
        setVoice = defaultVoice;
        setGrap = defaultGrap;
        setLang = defaultLang;
        setFPS = defaultFPS;

        SoundControlScript.PlaySound("pressbtn");

        dataUi.graphicLevel = setGrap;
        dataUi.languageSelect = setLang;
        dataUi.soundEffectLevel = setSE;
        dataUi.soundVoiceLevel = setVoice;
        dataUi.soundMusicLevel = setSM;
        dataUi.framerateSelect = setFPS;

        uiPageSetting.Init(dataUi);
    }

    public void HandleClickApply()
    {
        MemoryData.SaveData("soundEffect", setSE);
        MemoryData.SaveData("soundMusic", setSM);
        MemoryData.SaveData("voice", setVoice);
        MemoryData.SaveData("graphic", setGrap);
        MemoryData.SaveData("language", setLang);
        MemoryData.SaveData("framerate", setFPS);
        SoundControlScript.PlaySound("pressbtn");
        // setGrap is used directly as a quality level index.
        QualitySettings.SetQualityLevel(setGrap);

        // 0 maps to 30 and 1 to 60; any other stored value leaves the target frame rate as it was.
        if (setFPS == 0)
        {
            Application.targetFrameRate = 30;
        }
        else if (setFPS == 1)
        {
            Application.targetFrameRate = 60;
            
        }

        // Only the effect and music volumes are pushed to the sound control here; the voice level
        // is only saved above.
        SoundControlScript.SetVolumeEffect = setSE;
        SoundControlScript.SetVolumeMusic = setSM;
        SoundControlScript.SetVolumeSoundMusicbg();
        isConfirm = true;
    }
    public void HandleClickEng()
    {
        SoundControlScript.PlaySound("selectsetting");
        setLang = 0;
    }
    public void HandleClickThai()
    {
        SoundControlScript.PlaySound("selectsetting");
        setLang = 1;
    }
    public void HandleClick30FPS()
    {
        SoundControlScript.PlaySound("selectsetting");
        setFPS = 0;
    }
    public void HandleOnClick60FPS()
    {
        SoundControlScript.PlaySound("selectsetting");
        setFPS = 1;
    }

    /// <summary>
    /// Without Apply, the quality level is set again from the stored graphic value, so the live
    /// setting matches what is saved.
    /// </summary>
    protected override void CloseFinish()
    {
        if (!isConfirm)
        {
            setGrap = MemoryData.LoadDataInt("graphic", defaultGrap);
            QualitySettings.SetQualityLevel(setGrap);
        }
        base.CloseFinish();
    }
    #endregion
}
