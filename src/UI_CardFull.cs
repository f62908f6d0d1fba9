/*
 * Renders one large card. Init resets the lock image and button, shows a loader until the
 * character texture is delivered to HandleTexture2D, and picks the rarity and colour sprites. It
 * then either shows stars or applies the lock state, depending on TypeDisplay. Clicks raise
 * OnClickMouseDown with the card id, and CloseUI drops the texture reference before closing.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
using System;

public class UI_CardFull : UIBase
{
    public enum TypeDisplay
    {
        Default,
        NoStar
    }
    [System.Serializable]
    public class EventClick : UnityEvent<string> { }
    [System.Serializable]
    public class Data
    {
        public string IdCard = "";
        public HelperTexture2D ImgCharCard = new HelperTexture2D();
        public string NameCard = "";
        public string AlbumNameCard = "";
        public int RareRityCard;
        public int StarCard = 0;
        public int ColorCard;
        public bool isLock = false;
        public bool isNewCard = false;
    }
    public EventClick OnClickMouseDown;
    public TypeDisplay typeDisplay;
    public Data data;
    public RawImage imgCharacter;
    public List<Sprite> SrenteTecrerity;
    public Image imgRarerity;
    public List<Image> imgStar;
    public List<Sprite> SpriteColorCard;
    public Image imgColorCard;
    public Image imgLoader;
    public GameObject newPic;
    public Image imgLock;

    public Button btnCard;

    public void Init(Data _data, TypeDisplay _type = TypeDisplay.Default)
    {
        data = _data;

        imgLock.gameObject.SetActive(false);
        btnCard.gameObject.SetActive(false);
        imgLoader.gameObject.SetActive(true);
        imgCharacter.gameObject.SetActive(false);
        data.ImgCharCard.SetActionTexture2D = HandleTexture2D;


        // newPic is optional; when it is assigned, it is always hidden here whatever the data
        // says.
        if(newPic != null)
        {
            newPic.SetActive(false);
        }

        CheckRarerity();
        CheckColor();

        switch (_type)
        {
            case TypeDisplay.Default:
                // Default leaves the card button hidden, so only the NoStar path can show it.
                btnCard.gameObject.SetActive(false);
                for (int index = 0; index < imgStar.Count; index++)
                {
                    if (index < data.StarCard)
                    {
                        imgStar[index].gameObject.SetActive(true);
                    }
                    else
                    {
                        imgStar[index].gameObject.SetActive(false);
                    }
                }
                break;
            case TypeDisplay.NoStar:
                SetLockCard(data.isLock);
                break;

        }




    }
    /// <summary>
    /// A locked card shows the lock image, hides the button and draws the character in black
    /// straight away, hiding the loader without waiting for a texture. An unlocked card gets the
    /// button and a white tint.
    /// </summary>
    private void SetLockCard(bool _isLock)
    {
        imgLock.gameObject.SetActive(_isLock);
        btnCard.gameObject.SetActive(!_isLock);

        if (_isLock)
        {

            imgLoader.gameObject.SetActive(false);
            imgCharacter.gameObject.SetActive(true);
            imgCharacter.color = Color.black;
        }
        else
            imgCharacter.color = Color.white;
    }
    /// <summary>
    /// A texture that arrives later still replaces the image, but a locked card keeps its black
    /// tint.
    /// </summary>
    public void HandleTexture2D(Texture2D _texture)
    {

        imgLoader.gameObject.SetActive(false);
        imgCharacter.texture = _texture;
        imgCharacter.gameObject.SetActive(true);
    }
    /// <summary>
    /// Unlike the small card, this sets the sprite directly; rarities outside 0 to 3 leave the
    /// previous sprite in place.
    /// </summary>
    private void CheckRarerity()
    {
        if (data.RareRityCard == 0)
        {
            imgRarerity.sprite = SrenteTecrerity[0];
        }
        else if (data.RareRityCard == 1)
        {
            imgRarerity.sprite = SrenteTecrerity[1];
        }
        else if (data.RareRityCard == 2)
        {
            imgRarerity.sprite = SrenteTecrerity[2];
        }
        else if (data.RareRityCard == 3)
        {
            imgRarerity.sprite = SrenteTecrerity[3];
        }
    }
    /// <summary>
    /// Colour values other than 0, 1 or 2 fall back to the first sprite.
    /// </summary>
    private void CheckColor()
    {
        if (data.ColorCard == 0)
        {
            imgColorCard.sprite = SpriteColorCard[0];
        }
        else if (data.ColorCard == 1)
        {
            imgColorCard.sprite = SpriteColorCard[1];
        }
        else if (data.ColorCard == 2)
        {
            imgColorCard.sprite = SpriteColorCard[2];
        }
        else
        {
            imgColorCard.sprite = SpriteColorCard[0];
        }

    }

    /// <summary>
    /// OnClickCard does no lock check of its own; it raises the id whenever it is called.
    /// </summary>
    public void OnClickCard()
    {
        OnClickMouseDown.Invoke(data.IdCard);
    }

    /// <summary>
    /// The texture is cleared to release this view's reference to it before the base close runs.
    /// </summary>
    public override void CloseUI(Action _actionComplete = null)
    {
        imgCharacter.texture = null;
        base.CloseUI(_actionComplete);
    }

}
