/*
 * Shows energy with a countdown to the next refill, and passes on speed slider changes and the
 * plus button. Init copies the current and max energy and the remaining seconds into private
 * state, draws them, and turns on the per-frame countdown only while energy is below the max.
 * Update then runs CheckTimeEnergy, which counts RegenTime down, adds EnergyPlus when it reaches
 * zero, and restarts from energyTimeDefault until energy reaches the max.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UI_SelectSpeed : MonoBehaviour {
    [System.Serializable]
    public class EventClick : UnityEvent<int> { }

    public EventClick OnSliderSpeed;
    public UnityEvent OnClickPlus;

    [System.Serializable]
    public class Data
    {
        public int EnergyCurrent;
        public int EnergyMax;
        public int EnergyPlus;
        public int EnergyTimeCurrent;
        public int energyTimeDefault;

        public Data()
        {
            EnergyCurrent = 0;
            EnergyMax = 0;
            EnergyPlus = 1;
            EnergyTimeCurrent = 0;
            energyTimeDefault = 0;
        }
    }
    public Data data;

    public Slider sliderSpeed;

    public Sprite SpDefault, SpSelect;

    public Text txtEnergyCurrent, txtEnergyMax;
    public Text txtEnergyTimeMin, txtEnergyTimeSecond;
    public GameObject objEnergyTime;

    int EnergyMin;
    private bool TimeDown;
    private float RegenTime;

    private int currentEnergy, maxEnergy;
    private bool isCheckTime;
    public void Init(Data _data)
    {
        data = _data;
        // Seconds left until the next refill, counted down each frame from here.
        RegenTime = data.EnergyTimeCurrent;
        currentEnergy = data.EnergyCurrent;
        maxEnergy = data.EnergyMax;

        SetEnergy(currentEnergy, maxEnergy);
        SetTime();
        if (currentEnergy < maxEnergy)
        {
            isCheckTime = true;
        }
        else
        {
            isCheckTime = false;
        }
    }

    public void SetSpeed(int _speed)
    {
        sliderSpeed.value = _speed;
    }

    private void SetEnergy(int _cur,int _max)
    {
        txtEnergyCurrent.text = _cur.ToString("N0");
        txtEnergyMax.text = "/ "+ _max.ToString("N0");
    }
    private void SetTime()
    {
        if (RegenTime > 0)
        {
            // For 125 seconds this gives " 2" and "05"; the " 0" format adds a leading space to
            // the minutes.
            string minutes = Mathf.Floor(RegenTime / 60).ToString(" 0");
            string seconds = Mathf.Floor(RegenTime % 60).ToString("00");

            txtEnergyTimeMin.text = minutes;
            txtEnergyTimeSecond.text = seconds;
            objEnergyTime.SetActive(true);
        }
        else
        {
            objEnergyTime.SetActive(false);
        }
    }
    void Update()
    {
         if (isCheckTime)
        {
            CheckTimeEnergy();
        }
    }
    public void CheckTimeEnergy()
    {
        // When the timer is at zero, the countdown stops if energy is at or above the max;
        // otherwise it restarts at energyTimeDefault.
        if (RegenTime <= 0)
        {
            RegenTime = 0;
            if(currentEnergy >= maxEnergy)
            {
                isCheckTime = false;
            }
            else
            {
                RegenTime = data.energyTimeDefault;
            }
        }
        else
        {
            RegenTime -= Time.deltaTime;
            SetTime();

            // Energy is added in the frame the timer crosses zero; the restart happens on the next
            // frame. The sum is not capped: 9 of 10 plus 2 shows 11.
            if (RegenTime <= 0)
            {
                currentEnergy += data.EnergyPlus;
                SetEnergy(currentEnergy, maxEnergy);
            }
        }
    }
    

    public void HandleSliderSpeed(float _speed)
    {
        // The slider's float is truncated toward zero, so 2.7 is sent as 2.
        OnSliderSpeed.Invoke((int)_speed);
    }

    public void OnClickPlusEnergy()
    {
        OnClickPlus.Invoke();
    }

}
