/*
 * Paid gacha card for one-draw and ten-draw purchases. Init shows the album, the description and
 * both prices, labels the ten-draw with any bonus card count, and picks the currency icon from the
 * pay type. OnClickOne and OnClickTen only re-raise their UnityEvents for a listener to handle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GachaCard : MonoBehaviour
{
    [Serializable]
    public class Data
    {
        public String NameAlbum;
        public String DetailGacha;
        public Int32 CashGachaOne;
        public Int32 CashGachaTen;
        public Int32 amountBonus;

        public Data ()
        {
            NameAlbum = "";
            DetailGacha = "";
            CashGachaOne = 0;
            CashGachaTen = 0;
            amountBonus = 0;
        }
    }

    public UnityEvent OnClickGachaOne;
    public UnityEvent OnClickGachaTen;
    public GachaUi.TypeGacha typePay;

    public Data data;

    public Text txtNameAlbum;
    public Text txtDetailGacha;
    public Text txtBtnCashOne;
    public Text txtBtnCashTen;
    public Text textAmoutBonus;
    public Image imgPayOne;
    public Image imgPayTen;
    public List<Sprite> imgSpPay;

    /// <summary>
    /// Stores _typePay in typePay before the switch below reads it.
    /// </summary>
    public void Init(Data _data, GachaUi.TypeGacha _typePay)
    {
        data = _data;
        typePay = _typePay;
        txtNameAlbum.text = data.NameAlbum;
        txtDetailGacha.text = data.DetailGacha;
        txtBtnCashOne.text = data.CashGachaOne.ToString("n0");
        txtBtnCashTen.text = data.CashGachaTen.ToString("n0");

        // With no bonus the label reads "10 Card". An amountBonus of 2 reads "10 + 2 Card".
        if(data.amountBonus == 0)
        {
            textAmoutBonus.text = $"10 Card";
        }
        else
        {
            textAmoutBonus.text = $"10 + {data.amountBonus} Card";
        }

        // Coin uses sprite index 1 and Diamond uses index 0, so imgSpPay needs at least two
        // entries. Special and Ticket leave both icons unchanged.
        switch (typePay)
        {
            case GachaUi.TypeGacha.Coin:
                imgPayOne.sprite = imgSpPay[1];
                imgPayTen.sprite = imgSpPay[1];
                break;
            case GachaUi.TypeGacha.Diamond:
                imgPayOne.sprite = imgSpPay[0];
                imgPayTen.sprite = imgSpPay[0];
                break;
        }
    }
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void OnClickOne()
    {
        OnClickGachaOne.Invoke();
    }

    public void OnClickTen()
    {
        OnClickGachaTen.Invoke();
    }


}
