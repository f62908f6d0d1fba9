/*
 * Special, time-limited gacha card. Init copies the album name, description, expiry and both
 * prices into text fields, and the two click methods re-raise their UnityEvents. Unlike the paid
 * card, Init leaves typePay and the payment icons untouched.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GachaSpacial : MonoBehaviour
{
    [Serializable]
    public class Data
    {
        public String NameAlbum;
        public String DetailGacha;
        public Int32 CashGachaOne;
        public Int32 CashGachaTen;
        public DateTime ExpireDate;

        public Data()
        {
            NameAlbum = "";
            DetailGacha = "";
            CashGachaOne = 0;
            CashGachaTen = 0;
            ExpireDate = default;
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
    public Text txtExpireDate;
    public Image imgPayOne;
    public Image imgPayTen;
    public List<Sprite> imgSpPay;

    public void Init(Data _data)
    {
        data = _data;
        txtNameAlbum.text = data.NameAlbum;
        txtDetailGacha.text = data.DetailGacha;
        // "g" prints the current culture's short date and short time. A Data whose expiry is left
        // at its default shows DateTime.MinValue.
        txtExpireDate.text = data.ExpireDate.ToString("g");
        txtBtnCashOne.text = data.CashGachaOne.ToString("n0");
        txtBtnCashTen.text = data.CashGachaTen.ToString("n0");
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
