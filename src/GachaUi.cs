/*
 * Switches the gacha area between three child panels by gacha type. Init turns on exactly one of
 * the card, special and ticket panels, turns off the other two, keeps the matching slice of the
 * Data bundle and initialises that panel with it. The Handle methods re-raise this component's own
 * UnityEvents, passing clicks upward unchanged.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class GachaUi : MonoBehaviour
{
    /// <summary>
    /// Coin and Diamond share the card panel and differ only in its currency icon. Special and
    /// Ticket each have their own panel.
    /// </summary>
    public enum TypeGacha
    {
        Coin,
        Diamond,
        Special,
        Ticket,
    }

    /// <summary>
    /// Bundles data for all three panels so a caller can pass one object whatever the type. Init
    /// reads only the slice for the chosen type.
    /// </summary>
    [Serializable]
    public class Data
    {
        public ExtraTicket.Data dataExtraTicket;
        public GachaCard.Data dataGachaCash;
        public GachaSpacial.Data dataGachaSpecial;

        public Data()
        {
            dataExtraTicket = new ExtraTicket.Data();
            dataGachaCash = new GachaCard.Data();
            dataGachaSpecial = new GachaSpacial.Data();
        }
    }

    public UnityEvent OnOpenGachaTicketN;
    public UnityEvent OnOpenGachaTicketR;
    public UnityEvent OnOpenGachaTicketSR;
    public UnityEvent OnOpenGachaCashOne;
    public UnityEvent OnOpenGachaCashTen;

    /// <summary>
    /// Holds the last type passed to Init; it starts as Coin.
    /// </summary>
    public TypeGacha typeGacha = TypeGacha.Coin;

    /// <summary>
    /// Init refreshes only the field for the active type. The other two keep whatever they held
    /// before.
    /// </summary>
    public ExtraTicket.Data dataTicket;
    public GachaCard.Data dataGacha;
    public GachaSpacial.Data dataSpecial;

    public ExtraTicket uiExtraTicket;
    public GachaCard uiGachaCard;
    public GachaSpacial gachaSpacial;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Init(Data _Data, TypeGacha _typeGacha)
    {
        typeGacha = _typeGacha;
        switch (typeGacha)
        {
            case TypeGacha.Coin:
            case TypeGacha.Diamond:
                uiGachaCard.gameObject.SetActive(true);
                uiExtraTicket.gameObject.SetActive(false);
                gachaSpacial.gameObject.SetActive(false);
                dataGacha = _Data.dataGachaCash;
                // The card panel also receives the type, which selects its currency icon.
                uiGachaCard.Init(dataGacha, _typeGacha);
                break;
            case TypeGacha.Special:
                gachaSpacial.gameObject.SetActive(true);
                uiExtraTicket.gameObject.SetActive(false);
                uiGachaCard.gameObject.SetActive(false);
                dataSpecial = _Data.dataGachaSpecial;
                gachaSpacial.Init(dataSpecial);
                break;
            case TypeGacha.Ticket:
                uiExtraTicket.gameObject.SetActive(true);
                uiGachaCard.gameObject.SetActive(false);
                gachaSpacial.gameObject.SetActive(false);
                dataTicket = _Data.dataExtraTicket;
                uiExtraTicket.Init(dataTicket);
                break;
        }
    }

    public void HandleOpenGachaTicketN()
    {
        OnOpenGachaTicketN.Invoke();
    }
    public void HandleOpenGachaTicketR()
    {
        OnOpenGachaTicketR.Invoke();
    }
    public void HandleOpenGachaTicketSR()
    {
        OnOpenGachaTicketSR.Invoke();
    }
    public void HandleOpenGachaCashOne()
    {
        OnOpenGachaCashOne.Invoke();
    }
    public void HandleOpenGachaCashTen()
    {
        OnOpenGachaCashTen.Invoke();
    }
}
