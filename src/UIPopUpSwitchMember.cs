/*
 * Shows a side-by-side comparison between a selected member card and the card it would be switched
 * with. Init draws both cards with default display settings and writes power, mental, passive
 * skill and detail text for each side. It turns on one of three colour icons per side from
 * typeBeforeRGB and typeSwitchRGB. It also marks whether the switch card's power and mental go up,
 * go down or stay the same. Confirm and cancel only forward the id they are given to their
 * UnityEvents.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIPopUpSwitchMember : UIBase
{
    #region Data
    [System.Serializable]
    public class EventMouseDown : UnityEvent<string>
    {
    }

    [System.Serializable]
    public class Data {
        // card pow men passiveIcon
        // select pow men passiveIcn
        public int _beforePointPower;
        public int _beforePoinMental;
        public string _beforePassiveSkill;
        public string _beforeDetail;

        public int _switchPointPower;
        public int _switchPoinMental;
        public string _switchPassiveSkill;
        public string _switchDetail;
        
        public int typeBeforeRGB;
        public int typeSwitchRGB;

        /// <summary>
        /// Card data is passed unchanged to cardSelect and cardSwitch. The constructor gives both a
        /// fresh instance, so a default Data has card data for both sides.
        /// </summary>
        public UICardMember.Data dataCardSelect;
        public UICardMember.Data datacardSwitch;

        public Data() {
            _beforePointPower = 0;
            _beforePoinMental = 0;
            _beforePassiveSkill = "";
            _beforeDetail = "";

            _switchPointPower = 0;
            _switchPoinMental = 0;
            _switchPassiveSkill = "";
            _switchDetail = "";

            dataCardSelect = new UICardMember.Data();
            datacardSwitch = new UICardMember.Data();
        }
        
    }

    #endregion
    
    public EventMouseDown OnclickCancle;
    public EventMouseDown OnclickConfirm;
    public Animator AnimPopUPSwitchMembe;
    public Button cancle, confirm;
    public Image beforePowerRed, beforePowerGreen, beforePowerBlue;
    public Text beforePointPower, beforePoinMental, beforePassiveSkill, beforeDetail;
    public Image switchPowerRed, switchPowerGreen, switchPowerBlue,powerStatUp,powerStatDown,mentalStatUp,mentalStatDown;
    public Text switchPointPower, switchPoinMental, switchPassiveSkill, switchDetail;
    public UICardMember cardSelect, cardSwitch;
    /// <summary>
    /// Indexed by comparison result: 0 when a value is unchanged, 1 when the switch value is higher
    /// and 2 when it is lower, so it needs at least three entries.
    /// </summary>
    public Color[] colorsUp;


    public Data data;
    public void Init(Data _data) {
        data = _data;
        cardSelect.Init(data.dataCardSelect, UICardMember.TypeDisplay.Default, UICardMember.TypeFrame.Default, UICardMember.TypePointShow.none);
        cardSwitch.Init(data.datacardSwitch, UICardMember.TypeDisplay.Default, UICardMember.TypeFrame.Default, UICardMember.TypePointShow.none);

        // n0 adds thousands separators and no decimals, e.g. 12345 shows as 12,345 in en-US.
        beforePointPower.text = data._beforePointPower.ToString("n0");
        beforePoinMental.text = data._beforePoinMental.ToString("n0");
        beforePassiveSkill.text = data._beforePassiveSkill;
        beforeDetail.text = data._beforeDetail;

        switchPointPower.text = data._switchPointPower.ToString("n0");
        switchPoinMental.text = data._switchPoinMental.ToString("n0");
        switchPassiveSkill.text = data._switchPassiveSkill;
        switchDetail.text = data._switchDetail;

        #region RGB Checker
        // Values 0, 1 and 2 show the red, green and blue icon. Any other value leaves all three
        // icons as the previous Init set them.
        if (data.typeBeforeRGB == 0)
        {
            beforePowerRed.gameObject.SetActive(true);
            beforePowerGreen.gameObject.SetActive(false);
            beforePowerBlue.gameObject.SetActive(false);
        }
        if (data.typeBeforeRGB == 1)
        {
            beforePowerRed.gameObject.SetActive(false);
            beforePowerGreen.gameObject.SetActive(true);
            beforePowerBlue.gameObject.SetActive(false);
        }
        if (data.typeBeforeRGB == 2)
        {
            beforePowerRed.gameObject.SetActive(false);
            beforePowerGreen.gameObject.SetActive(false);
            beforePowerBlue.gameObject.SetActive(true);
        }
        if (data.typeSwitchRGB == 0)
        {
            switchPowerRed.gameObject.SetActive(true);
            switchPowerGreen.gameObject.SetActive(false);
            switchPowerBlue.gameObject.SetActive(false);
        }
        if (data.typeSwitchRGB == 1)
        {
            switchPowerRed.gameObject.SetActive(false);
            switchPowerGreen.gameObject.SetActive(true);
            switchPowerBlue.gameObject.SetActive(false);
        }
        if (data.typeSwitchRGB == 2)
        {
            switchPowerRed.gameObject.SetActive(false);
            switchPowerGreen.gameObject.SetActive(false);
            switchPowerBlue.gameObject.SetActive(true);
        }
        #endregion
        
        #region Increase,Decrease,NonChanged
        // Only the switch side's text is recoloured and only its arrows toggled. For example,
        // before 1200 and switch 1500 takes the second branch, which applies colorsUp[1] and shows
        // powerStatUp.
        if (data._beforePointPower > data._switchPointPower)
        {
            switchPointPower.color = colorsUp[2];
            powerStatUp.gameObject.SetActive(false);
            powerStatDown.gameObject.SetActive(true);
        }
        if (data._beforePointPower < data._switchPointPower)
        {
            switchPointPower.color = colorsUp[1];
            powerStatUp.gameObject.SetActive(true);
            powerStatDown.gameObject.SetActive(false);
        }
        // Equal values hide both arrows. Since exactly one of the three integer comparisons holds,
        // every Init resets the arrows from the new data.
        if (data._beforePointPower == data._switchPointPower)
        {
            switchPointPower.color = colorsUp[0];
            powerStatUp.gameObject.SetActive(false);
            powerStatDown.gameObject.SetActive(false);
        }
        // Mental follows the same rule as power, using its own arrows and independent of the power
        // result.
        if (data._beforePoinMental > data._switchPoinMental)
        {
            switchPoinMental.color = colorsUp[2];
            mentalStatUp.gameObject.SetActive(false);
            mentalStatDown.gameObject.SetActive(true);
        }
        if (data._beforePoinMental < data._switchPoinMental)
        {
            switchPoinMental.color = colorsUp[1];
            mentalStatUp.gameObject.SetActive(true);
            mentalStatDown.gameObject.SetActive(false);
        }
        if (data._beforePoinMental == data._switchPoinMental)
        {
            switchPoinMental.color = colorsUp[0];
            mentalStatUp.gameObject.SetActive(false);
            mentalStatDown.gameObject.SetActive(false);
        }
        #endregion
    }

    public override void OpenUI(System.Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        AnimPopUPSwitchMembe.Play("AnimOpen");
        FinishOpenUI();
    }

    public override void CloseUI(System.Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        AnimPopUPSwitchMembe.Play("AnimClose");
        FinishCloseUI();
    }

    /// <summary>
    /// The id comes from whoever calls this; the popup neither supplies nor checks it.
    /// </summary>
    public void HandleOnclickConfirm(string _id)
    {
        OnclickConfirm.Invoke(_id);
    }

    public void HandleOnclickCancle(string _id)
    {
        OnclickCancle.Invoke(_id);
    }
}
