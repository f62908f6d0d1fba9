/*
 * Displays one background entry: its name, unlock price, lock state and a preview texture that
 * arrives later through a helper callback. _Init stores the Data and shows a loading animation in
 * place of the preview until _HandleTexture2D receives the texture. It then fills in the text and
 * the lock state. Clicks go to one of two string callbacks, chosen by lock state and carrying
 * idBG, and an owner assigns those callbacks. The owner also sets the selection highlight through
 * currentSelect and _SetSelect.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class BackGroundSlot : UIBase
{   

    public Action<string> actionHandleOnClickLock;
    public Action<string> actionHandleOnClickUnlock;

    #region Data
    [System.Serializable]
    public class Data {
        public string idBG;
        public string bgName;
        public int unLockPrice; 
        public HelperTexture2D helperTexture2D;
        public bool LockOn;

        public Data() {
            idBG = "0";
            bgName = "Default Name";
            helperTexture2D = new HelperTexture2D();

            // Because this defaults to true, a slot built from a fresh Data starts locked, with
            // unLockPrice at 0.
            LockOn = true;
        }
        
    }
    #endregion

    public Data data;
    public Image frameDefault;
    public Image frameSelected;
    public Animator animSpLoad;
    public RawImage bgImg;
    public Text bgName;
    public Text tUnLockPrice;
    public bool currentSelect;
    public Image selectBG;
    public GameObject lockImg;

    public void _Init(Data _data) {
        data = _data;
        
        animSpLoad.gameObject.SetActive(true);
        bgImg.gameObject.SetActive(false);
        // Registers this slot as the helper's texture receiver, so the loading animation is
        // replaced by the image when the texture is delivered.
        data.helperTexture2D.SetActionTexture2D = _HandleTexture2D;
        _SetText();
        _SetLock();
    }

    /// <summary>
    /// Which callback runs is chosen from the current LockOn value, not from the button's
    /// interactable state.
    /// </summary>
    public void _SetAlphaBtn()
    {
        if (data.LockOn == true)
        {
            _HandleOnClickLock();
            return;
        }
        _HandleOnClickUnlock();
    }

    private void _SetText() {
        bgName.text = data.bgName;   
        // N0 groups thousands by the current culture and drops decimals, e.g. 15000 shows as
        // 15,000 in en-US.
        tUnLockPrice.text = data.unLockPrice.ToString("N0");
    }

    public void _SetSelect() {
        if (currentSelect == true) {
            bgName.color = Color.white;
            frameSelected.enabled = true;
            frameDefault.enabled = false;
        }
        else {
            bgName.color = Color.black;
            frameSelected.enabled = false;
            frameDefault.enabled = true;
        }
    }

    public void _HandleOnClickLock() {

        if (actionHandleOnClickLock != null) {
            actionHandleOnClickLock(data.idBG);
        }

    }
    public void _HandleOnClickUnlock() {

        if (actionHandleOnClickUnlock != null) {
            actionHandleOnClickUnlock(data.idBG);
        }
    }
    public void _HandleTexture2D(Texture2D _texture2d) {
        animSpLoad.gameObject.SetActive(false);
        bgImg.texture = _texture2d;
        bgImg.gameObject.SetActive(true);
    }
    public void _SetLock() {
        if (data.LockOn == true)
        {
            lockImg.SetActive(true);
            // A locked slot gets a non-interactable Button, which stays that way until LockOn is
            // false and _SetLock runs again.
            GetComponent<Button>().interactable = false;
        }
        else {
            lockImg.SetActive(false);
            GetComponent<Button>().interactable = true;
        }
    }
}
