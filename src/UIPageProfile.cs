/*
 * Player profile page. Init writes the producer's names, id, stars, per-difficulty points and
 * level into their fields and sets the level gauge. It shows a loading image until the
 * profile-card helper delivers a texture to HandleTexture2D. The button handlers re-raise
 * OnclickChangeProfilePicture and OnclickEdit, and OpenUI and CloseUI play the page animator
 * between the base calls and the finish calls.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIPageProfile : UIBase
{
    /// <summary>
    /// Data UI
    /// </summary>
    [Serializable]
    public class Data
    {
        public UIBase.HelperTexture2D _imgProducerCard;
        public String _producerBarName;
        public String _nickNames;
        public String _ProducerId;
        public Int32 _maxStar;
        public Int32 _CurrentStar;
        public Int32 _easyPoint;
        public Int32 _normalPoint;
        public Int32 _hardPoint;
        public Int32 _expertPoint;
        public Int32 _level;
        public Single _maxLevel;
        public Single _currentLevel;

        public Data()
        {
            _imgProducerCard = new UIBase.HelperTexture2D();
            _producerBarName = "";
            _nickNames = "";
            _ProducerId = "";
            _maxStar = 0;
            _CurrentStar = 0;
            _easyPoint = 0;
            _normalPoint = 0;
            _hardPoint = 0;
            _expertPoint = 0;
            _level = 0;
            _maxLevel = 0;
            _currentLevel = 0;
        }
    }

    /// <summary>
    /// Event
    /// </summary>
    public UnityEvent OnclickChangeProfilePicture;
    public UnityEvent OnclickEdit;

    /// <summary>
    /// Atribute
    /// </summary>
    #region Text
    public Text producerBarName;
    public Text nickNames;
    public InputField producerId;
    public Text maxStar;
    public Text CurrentStar;
    public Text easyPoint;
    public Text normalPoint;
    public Text hardPoint;
    public Text expertPoint;
    public Text level;
    public Text maxLevel;
    public Text currentLevel;
    #endregion

    #region Ui
    public Image gateLevel;
    #endregion

    public RawImage imgProducer;
    public Animator animUIPageProfile;
    #region Data
    public Data data = null;
    #endregion
    public GameObject loadingImage;
    public void Init(Data _data)
    {
        data = _data;
        producerBarName.text = data._producerBarName;
        nickNames.text = data._nickNames;
        // The id goes into an InputField rather than a Text, through the same text property.
        producerId.text = data._ProducerId;
        // Maximum values get a "/ " prefix so they read after the current value, for example "300"
        // followed by "/ 1,200".
        maxStar.text = "/ " + data._maxStar.ToString("n0");
        CurrentStar.text = data._CurrentStar.ToString("n0");
        easyPoint.text = data._easyPoint.ToString("n0");
        normalPoint.text = data._normalPoint.ToString("n0");
        hardPoint.text = data._hardPoint.ToString("n0");
        expertPoint.text = data._expertPoint.ToString("n0");
        level.text = data._level.ToString("n0");
        maxLevel.text = "/ " + data._maxLevel.ToString("n0");
        currentLevel.text = data._currentLevel.ToString("n0");
        // The gauge is the fraction of the level reached, so 300 of 1200 gives 0.25. Both fields
        // are floats, so this is not integer division.
        gateLevel.fillAmount = data._currentLevel / data._maxLevel;
        // The loading image stays on and the picture stays hidden until HandleTexture2D is called.
        loadingImage.SetActive(true);
        imgProducer.gameObject.SetActive(false);
        // Registers this page's handler with the profile-card helper as its texture callback.
        data._imgProducerCard.SetActionTexture2D = HandleTexture2D;
    }

    /// <summary>
    /// Swaps the loading image for the received texture.
    /// </summary>
    public void HandleTexture2D(Texture2D _texture)
    {
        loadingImage.SetActive(false);
        imgProducer.texture = _texture;
        imgProducer.gameObject.SetActive(true);
    }

    public void HandleOnclickChangeProfilePicture()
    {
        OnclickChangeProfilePicture.Invoke();
    }

    public void HandleOnclickEdit()
    {
        OnclickEdit.Invoke();
    }

    public override void OpenUI(Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        // "AnimOpen" and "AnimClose" must be states on animUIPageProfile.
        animUIPageProfile.Play("AnimOpen");
        FinishOpenUI();
    }

    public override void CloseUI(Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);

        animUIPageProfile.Play("AnimClose");
        FinishCloseUI();
    }
}
