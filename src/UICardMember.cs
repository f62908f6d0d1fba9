/*
 * Renders a small member card from a Data record. Init resets the overlay icons and shows a
 * loading image until the character texture arrives through HandleTexture2D. It then sets the
 * point label, the rarity and enhancement badges, the lock or team icon, the frame art and the
 * stars according to three display enums. Every sprite is chosen by indexing inspector-assigned
 * lists with integers from Data, so those lists must be long enough for the values used. A click
 * becomes an event carrying the card id unless the card is click-locked, which also greys its art.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;

public class UICardMember : UIBase
{
    [System.Serializable]
    public class EventClick : UnityEvent<string> { }
    [System.Serializable]
    public class Data
    {
        public string IdCard = "";
        public HelperTexture2D ImgCharCard = new HelperTexture2D();
        public int LevelCard = 0;
        /// <summary>
        /// This value is written into txtPoint; its colour depends on the TypePointShow passed to
        /// Init.
        /// </summary>
        public int pointShow = 0;
        public bool isPowerBonus = false;
        public int RareRityCard;
        public int EnchanceCard;
        public int indexPassive = 0;
        public int indexCenterSkill = 0;
        public int StarCard = 0;
        public int ColorCard;
        public bool isLock = false;
        public bool isTeam = false;
        public bool isLockClick = false;
    }
    public enum TypePointShow
    {
        none,
        power,
        mental,
        level ,
        star ,
        enhance,
        leftExp 
    }
    public enum TypeDisplay { Default, Lock, Team }

    public enum TypeFrame
    {
        Default,
        Passive,
        CeneterSkill
    }

    public EventClick OnClickMouseDown;
    public Data data;

    public RawImage imgCharacter;
    public Button BtnCard;
    public Text txtPoint;
    public Text txtLevel;
    public List<Sprite> SrenteTecrerity;
    public RawImage imgRarerity;
    public List<Sprite> SpriteEnchance;
    public Image imgEnchance;
    public List<Image> imgStar;
    public List<Sprite> SpriteColorCard;
    public Image imgColorCard;
    public List<Sprite> listSpSkill;
    public List<Sprite> listSpCenterSkill;
    /// <summary>
    /// SetShowPoint indexes this list: 0 is the base colour, 1 is power, 2 is mental and 3 is power
    /// with bonus.
    /// </summary>
    public List<Color> listColorPointShow;
    public Image imgLock;
    public Image imgTeam;
    public Image imgLoader;
    public GameObject imgSelect;

    void Start()
    {

    }

    void Update()
    {

    }


    public void Init(Data _data, TypeDisplay _type = TypeDisplay.Default, TypeFrame _typeFrame = TypeFrame.Default, TypePointShow _typeShow = TypePointShow.none)
    {
        data = _data;

        imgLock.gameObject.SetActive(false);
        imgTeam.gameObject.SetActive(false);
        // The loader stays visible and the character image hidden until HandleTexture2D receives a
        // texture.
        imgLoader.gameObject.SetActive(true);
        imgCharacter.gameObject.SetActive(false);
        // Hands HandleTexture2D to the card data's texture helper, which is how the character
        // image reaches this view.
        data.ImgCharCard.SetActionTexture2D = HandleTexture2D;

        SetShowPoint(_typeShow, data.pointShow);

        CheckRarerity();
        CheckEnchance();

        // With Lock, the lock icon takes priority, so a card that is both locked and in a team
        // shows only the lock.
        switch (_type)
        {
            case TypeDisplay.Default:
                imgLock.gameObject.SetActive(false);
                imgTeam.gameObject.SetActive(false);
                break;
            case TypeDisplay.Lock:
                if (data.isLock)
                {
                    imgLock.gameObject.SetActive(true);
                }
                else if (data.isTeam)
                {
                    imgTeam.gameObject.SetActive(true);
                }
                break;

            case TypeDisplay.Team:
                if (data.isTeam)
                {
                    imgTeam.gameObject.SetActive(true);
                }

                break;
        }

        // All three frames share imgColorCard: Default sets it to the colour sprite and shows the
        // level, while Passive and CeneterSkill replace it with a skill icon and hide the level.
        switch (_typeFrame)
        {
            case TypeFrame.Default:
                txtLevel.gameObject.SetActive(true);
                txtLevel.text = data.LevelCard.ToString();
                CheckColor();
                break;
            case TypeFrame.Passive:
                txtLevel.gameObject.SetActive(false);
                SetPassive(data.indexPassive);
                break;
            case TypeFrame.CeneterSkill:
                txtLevel.gameObject.SetActive(false);
                SetCenterSkill(data.indexCenterSkill);
                break;


        }

        // Only the first StarCard icons are shown: StarCard 3 with five icons shows icons 0–2 and
        // hides 3–4, and a count above the list length shows every icon.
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

        CheckLockClick(data.isLockClick);

    }
    /// <summary>
    /// Greys the character and rarity art for a card that cannot be clicked; OnClickCard checks the
    /// same flag.
    /// </summary>
    private void CheckLockClick(bool _isLockClick)
    {
        if (_isLockClick)
        {
            imgCharacter.color = Color.gray;
            imgRarerity.color = Color.gray;
        }else
        {
            imgCharacter.color = Color.white;
            imgRarerity.color = Color.white;
        }
    }
    /// <summary>
    /// _index comes straight from data.indexPassive, so it must be a valid position in listSpSkill.
    /// </summary>
    private void SetPassive(int _index)
    {
        imgColorCard.sprite = listSpSkill[_index];
     
    }

    /// <summary>
    /// Uses the center skill sprite list, listSpCenterSkill, for the center skill frame.
    /// </summary>
    private void SetCenterSkill(int _index)
    {
        imgColorCard.sprite = listSpCenterSkill[_index];
    }
    public void HandleTexture2D(Texture2D _texture)
    {

        imgLoader.gameObject.SetActive(false);
        imgCharacter.texture = _texture;
        imgCharacter.gameObject.SetActive(true);
    }

    private void SetShowPoint(TypePointShow _type, int _point = 0)
    {
        // A card without a point label is allowed and skips this step entirely.
        if (txtPoint == null)
        {
            return;
        }
        txtPoint.gameObject.SetActive(true);
        txtPoint.text = _point.ToString("n0");
        // Level, star, enhance and leftExp keep this base colour, because their cases below do
        // nothing.
        txtPoint.color = listColorPointShow[0];

        switch (_type)
        {
            case TypePointShow.power:
                if (data.isPowerBonus)
                {
                    txtPoint.color = listColorPointShow[3];
                }
                else 
                    txtPoint.color = listColorPointShow[1];

                    break;
            case TypePointShow.mental:
                txtPoint.color = listColorPointShow[2];
                break;
            case TypePointShow.level:
            case TypePointShow.star:
            case TypePointShow.enhance:
            case TypePointShow.leftExp:
                break;
            // The text above is still written for none, but the label is hidden.
            case TypePointShow.none:
                txtPoint.gameObject.SetActive(false);
                break;

        }
    }
    /// <summary>
    /// Toggles only the selection highlight; nothing in Data records the selected state.
    /// </summary>
    public void SetSelectCard(bool _isSelect)
    {
        imgSelect.gameObject.SetActive(_isSelect);
    }
    /// <summary>
    /// Only rarities 0 to 3 are mapped, each to the texture of the sprite at the same index; any
    /// other value leaves imgRarerity unchanged.
    /// </summary>
    private void CheckRarerity()
    {
        if (data.RareRityCard == 0)
        {
            imgRarerity.texture = SrenteTecrerity[0].texture;
        }
        else if (data.RareRityCard == 1)
        {
            imgRarerity.texture = SrenteTecrerity[1].texture;
        }
        else if (data.RareRityCard == 2)
        {
            imgRarerity.texture = SrenteTecrerity[2].texture;
        }
        else if (data.RareRityCard == 3)
        {
            imgRarerity.texture = SrenteTecrerity[3].texture;
        }
    }
    /// <summary>
    /// Enhancement 0 hides the badge, and values 1 to 5 show the SpriteEnchance entry one lower, so
    /// level 3 uses SpriteEnchance[2]; any other value leaves the badge as it was.
    /// </summary>
    private void CheckEnchance()
    {
        if (data.EnchanceCard == 0)
        {
            imgEnchance.gameObject.SetActive(false);
        }
        else
        if (data.EnchanceCard == 1)
        {
            imgEnchance.gameObject.SetActive(true);
            imgEnchance.sprite = SpriteEnchance[0];
        }
        else if (data.EnchanceCard == 2)
        {
            imgEnchance.gameObject.SetActive(true);
            imgEnchance.sprite = SpriteEnchance[1];
        }
        else if (data.EnchanceCard == 3)
        {
            imgEnchance.gameObject.SetActive(true);
            imgEnchance.sprite = SpriteEnchance[2];
        }
        else if (data.EnchanceCard == 4)
        {
            imgEnchance.gameObject.SetActive(true);
            imgEnchance.sprite = SpriteEnchance[3];
        }
        else if (data.EnchanceCard == 5)
        {
            imgEnchance.gameObject.SetActive(true);
            imgEnchance.sprite = SpriteEnchance[4];
        }
    }
    /// <summary>
    /// Colours 0 to 2 each pick their own sprite and level-text colour; any other value falls back
    /// to sprite 0 with a slightly different level colour than colour 0 uses.
    /// </summary>
    private void CheckColor()
    {
        if (data.ColorCard == 0)
        {
            imgColorCard.sprite = SpriteColorCard[0];
            txtLevel.color = new Color32(191, 80, 116, 255);
        }
        else if (data.ColorCard == 1)
        {
            imgColorCard.sprite = SpriteColorCard[1];
            txtLevel.color = new Color32(0, 154, 99, 255);
        }
        else if (data.ColorCard == 2)
        {
            imgColorCard.sprite = SpriteColorCard[2];
            txtLevel.color = new Color32(3, 98, 147, 255);
        }
        else
        {
            imgColorCard.sprite = SpriteColorCard[0];
            txtLevel.color = new Color32(212, 63, 111, 255);
        }

    }
    /// <summary>
    /// A click-locked card raises no event, so listeners never receive its id.
    /// </summary>
    public void OnClickCard()
    {
        if (data.isLockClick)
        {
            return;
        }
        OnClickMouseDown.Invoke(data.IdCard);
    }
}
