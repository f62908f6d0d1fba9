/*
 * Shows one entry of a collection list. Init stores the entry's Data, writes its name, turns on
 * one of three icon images for each of the two rating tracks, then shows either the sound or the
 * emotion icon group according to the display type. A click reaches OnclickCollect, which passes
 * the stored entry's idItemCollection out through OnclickCollection, so Init must have run first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

public class ItemCollection : UIBase
{

    [Serializable]
    public class EventClick : UnityEvent<string> { }

    [Serializable]
    public class Data
    {
        public string _txtName;
        public int ratingSound;
        public int ratingEmotion;
        public string idItemCollection;

        public Data()
        {
            ratingSound = 0;
            ratingEmotion = 0;
            _txtName = "";
        }

    }

    /// <summary>
    /// Values start at 1, so a field left at its default of 0 matches neither case of the switch in
    /// Init and leaves both icon groups as they were.
    /// </summary>
    public enum TypeDisplay
    {
        Sound = 1,
        Emotion = 2
    }

   

    public EventClick OnclickCollection;

    public Text txtName;
    public Button BtnCollection;
    public GameObject iconSound;
    public GameObject iconEmotion;
    public Image iconSoundSillver;
    public Image iconSoundGold;
    public Image iconSoundSSR;
    public Image iconEmotionSillver;
    public Image iconEmotionGold;
    public Image iconEmotionSSR;

    TypeDisplay typeDisplay;
    public Data data;

    public void Init( Data _data, TypeDisplay _typeDisplay)
    {
        typeDisplay = _typeDisplay;
        data = _data;


        txtName.text = data._txtName;

        // Each rating turns on exactly one of three images: 0 shows Sillver, 1 Gold and 2 SSR. For
        // example, ratingSound = 1 hides Sillver and SSR. A rating outside 0 to 2 matches no
        // branch and leaves the images as a previous Init set them.
        if (data.ratingSound == 0)
        {
            iconSoundSillver.gameObject.SetActive(true);
            iconSoundGold.gameObject.SetActive(false);
            iconSoundSSR.gameObject.SetActive(false);
        }
        if (data.ratingSound == 1)
        {
            iconSoundSillver.gameObject.SetActive(false);
            iconSoundGold.gameObject.SetActive(true);
            iconSoundSSR.gameObject.SetActive(false);
        }
        if (data.ratingSound == 2)
        {
            iconSoundSillver.gameObject.SetActive(false);
            iconSoundGold.gameObject.SetActive(false);
            iconSoundSSR.gameObject.SetActive(true);
        }
        if(data.ratingEmotion==0)
        {
            iconEmotionSillver.gameObject.SetActive(true);
            iconEmotionGold.gameObject.SetActive(false);
            iconEmotionSSR.gameObject.SetActive(false);
        }
        if (data.ratingEmotion == 1)
        {
            iconEmotionSillver.gameObject.SetActive(false);
            iconEmotionGold.gameObject.SetActive(true);
            iconEmotionSSR.gameObject.SetActive(false);
        }
        if (data.ratingEmotion == 2)
        {
            iconEmotionSillver.gameObject.SetActive(false);
            iconEmotionGold.gameObject.SetActive(false);
            iconEmotionSSR.gameObject.SetActive(true);
        }


        switch (typeDisplay)
        {
            case TypeDisplay.Sound:
                iconSound.gameObject.SetActive(true);
                iconEmotion.gameObject.SetActive(false);
                break;


            case TypeDisplay.Emotion:
                iconSound.gameObject.SetActive(false);
                iconEmotion.gameObject.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Sends the id of the entry last given to Init; Data's constructor does not set
    /// idItemCollection.
    /// </summary>
    public void OnclickCollect()
    {
        OnclickCollection.Invoke(data.idItemCollection);
    }

}
