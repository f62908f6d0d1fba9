/*
 * Special-bonus gauge. Init shows the current and maximum points, sets the target fill ratio and
 * restarts the fill animation, and once the gauge is full it shows the free-draw button and
 * switches to the full-gauge art. Update then grows the gate image toward the target frame by
 * frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class GateSpacialBonus : MonoBehaviour
{
    [Serializable]
    public class Data
    {
        public Single SpBonusCurrent;
        public Single SpBonusMax;

        public Data()
        {
            SpBonusCurrent = 0;
            SpBonusMax = 0;
        }
    }

    public UnityEvent OnClickFreeSr;

    public Data data;

    public Text txtSpBonusCurrent;
    public Text txtSpBonusMax;
    public Image Gate;
    public RawImage imgBgFree;
    public List<Sprite> listSpBgFree;
    public RawImage imgTicketFree;
    public List<Sprite> listSpTicketFree;
    public Button btnFree;
    /// <summary>
    /// Count is the fill shown so far and CountGate is the target ratio; Init resets the first and
    /// sets the second.
    /// </summary>
    public Single Count = 0;
    public Single CountGate = 0;
    public Boolean isPlayGate = false;

    public void Init(Data _data)
    {
        data = _data;
        txtSpBonusCurrent.text = data.SpBonusCurrent.ToString("n0");
        txtSpBonusMax.text = "/ " + data.SpBonusMax.ToString("n0");
        Count = 0;
        // The target fill is a fraction, so 35 of 50 points gives 0.7.
        CountGate = data.SpBonusCurrent / data.SpBonusMax;
        isPlayGate = true;
        // Index 1 holds the full-gauge art and index 0 the not-yet-full art, so both sprite lists
        // need two entries.
        if (data.SpBonusCurrent >= data.SpBonusMax)
        {
            btnFree.gameObject.SetActive(true);
            imgBgFree.texture = listSpBgFree[1].texture;
            imgTicketFree.texture = listSpTicketFree[1].texture;
        }
        else
        {
            btnFree.gameObject.SetActive(false);
            imgBgFree.texture = listSpBgFree[0].texture;
            imgTicketFree.texture = listSpTicketFree[0].texture;
        }
    }

    void Start()
    {
        
    }
    #region Gate Update
    void Update()
    {
        if (isPlayGate) 
        {
            if (Count < CountGate)
            {

                // Fills at 0.7 per second, so reaching 0.7 takes one second. Any overshoot in the
                // last frame is clamped back to the target.
                Count += 0.7f * Time.deltaTime;
                if (Count > CountGate)
                {
                    Count = CountGate;
                }
            }
            // Written every frame while isPlayGate is set, which Init switches on.
            // Image.fillAmount keeps the value within 0 to 1.
            Gate.fillAmount = Count;
        }
    }
    #endregion
    public void OnClickFree()
    {
        OnClickFreeSr.Invoke();
    }
}
