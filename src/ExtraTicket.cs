/*
 * Ticket gacha panel. Init shows the gacha description and the three ticket counts, and each click
 * method re-raises one UnityEvent so a listener can react to the N, R or SR draw.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ExtraTicket : MonoBehaviour
{
    [Serializable]
    public class Data
    {
        public String DetailGacha;
        public Int32 NumTicketN;
        public Int32 NumTicketR;
        public Int32 NumTicketSR;

        public Data()
        {
            DetailGacha = "";
            NumTicketN = 0;
            NumTicketR = 0;
            NumTicketSR = 0;
        }
    }

    public UnityEvent OnClickGachaBtnN;
    public UnityEvent OnClickGachaBtnR;
    public UnityEvent OnClickGachaBtnSR;

    public Data data;

    public Text txtDetailGacha;
    public Text txtBtnN;
    public Text txtBtnR;
    public Text txtBtnSR;

    public void Init(Data _data)
    {
        data = _data;
        txtDetailGacha.text = data.DetailGacha;
        // Counts get an "x" prefix and group separators, so 1500 tickets show as "x1,500" in an
        // English culture.
        txtBtnN.text = $"x{data.NumTicketN.ToString("n0")}";
        txtBtnR.text = $"x{data.NumTicketR.ToString("n0")}";
        txtBtnSR.text = $"x{data.NumTicketSR.ToString("n0")}";
    }
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    /// <summary>
    /// Raises OnClickGachaBtnN, the N-tier event.
    /// </summary>
    public void OnClickTwo()
    {
        OnClickGachaBtnN.Invoke();
    }

    /// <summary>
    /// Raises OnClickGachaBtnR, the R-tier event.
    /// </summary>
    public void OnClickEight()
    {
        OnClickGachaBtnR.Invoke();
    }

    /// <summary>
    /// Raises OnClickGachaBtnSR, the SR-tier event.
    /// </summary>
    public void OnClickTwelve()
    {
        OnClickGachaBtnSR.Invoke();
    }
}
