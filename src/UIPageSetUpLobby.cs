/*
 * Lobby setup page with mode tabs, a character preview, a background preview and a grid of item
 * tiles. _Init stores the Data record and binds the two previews. It then, in order, marks the
 * mode tab, fills the pool of ItemBoxSetUpLobby tiles, highlights the selected tile and writes the
 * selected names. The tile pool in itemBoxSetupLobby only grows: existing tiles are
 * re-initialised, and extra records get new clones under Container. Clicks on tabs, tiles and the
 * two preview areas leave through UnityEvents.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class UIPageSetUpLobby : UIBase
{
    [System.Serializable]
    public class Data
    {
        public int selectMode;
        public string idItemSelect;
        public string idBackground;
        public string nameSelectCharacterLobby;
        public string nameSelectBackgroundLobby;

        public HelperTexture2D textureCharacter;
        public HelperTexture2D textureBackground;

        public List<ItemBoxSetUpLobby.Data> listDataItemBoxSetup;

        public Data()
        {
            nameSelectBackgroundLobby = "Default";
            nameSelectCharacterLobby = "Default";
            selectMode = 0;
            idBackground = "";
            idItemSelect = "";
            textureCharacter = new HelperTexture2D();
            textureBackground = new HelperTexture2D();
            listDataItemBoxSetup = new List<ItemBoxSetUpLobby.Data>();
        }
    }
    /// <summary>
    /// Fallback backgrounds. The first sprite's texture is shown when no background id is set, so
    /// at least one sprite is needed.
    /// </summary>
    public Sprite[] spBgs;

    public Data data;

    public List<ItemBoxSetUpLobby.Data> listdata;


    public EventClickMode OnClickMode;

    [System.Serializable]
    public class EventClickMode : UnityEngine.Events.UnityEvent<int> { }

    public EventClickItem OnClickItemBox;
    [System.Serializable]
    public class EventClickItem : UnityEngine.Events.UnityEvent<string> { }

    public UnityEngine.Events.UnityEvent onClickAlphaCharacter;
    public UnityEngine.Events.UnityEvent onClickAlphaBackGround;

    public ItemBoxSetUpLobby ItemBox;

    public RawImage textureCharacter;
    public RawImage textureBackground;


    public RectTransform Container;
    public List<GameObject> listTabPink;
    public List<GameObject> listTabWhite;

    public Text selectCharacterName;
    public Text selectBackgroundName;

    public List<ItemBoxSetUpLobby> itemBoxSetupLobby;

    public Animator AnimLeft;

    public int SelectNum;

    public void _Init(Data _listdata)
    {
        data = _listdata;
        
        data.textureCharacter.SetActionTexture2D = HandleSetPicCharacter;
        // With no background id the fallback shows at once. Otherwise the preview is cleared and
        // filled only when the background texture callback fires.
        if (string.IsNullOrEmpty(data.idBackground))
        {
            this.textureBackground.texture = spBgs[0].texture;
        }
        else
        {
            this.textureBackground.texture = null;
            data.textureBackground.SetActionTexture2D = HandleSetPicBackground;
        }

        // _CheckSelect must run after CheckPoolObj, because it compares each tile's data.idItem,
        // which CheckPoolObj has just assigned.
        _SetMode();
        CheckPoolObj();
        _CheckSelect();
        _SetText();
    }

    void _SetText()
    {
        selectCharacterName.text= data.nameSelectCharacterLobby;
        selectBackgroundName.text= data.nameSelectBackgroundLobby;
    }

    /// <summary>
    /// Hides every tile, then reuses tiles in order for the records, and records beyond the pool
    /// get new tiles. With 3 pooled tiles and 5 records, tiles 0 to 2 are re-initialised and two
    /// clones are added. With 2 records, tile 2 stays hidden.
    /// </summary>
    void CheckPoolObj()
    {
        for (int i = 0; i < itemBoxSetupLobby.Count; i++)
        {
            itemBoxSetupLobby[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < data.listDataItemBoxSetup.Count; i++)
        {
            if (i < itemBoxSetupLobby.Count)
            {
                this.itemBoxSetupLobby[i]._Init(data.listDataItemBoxSetup[i]);
                this.itemBoxSetupLobby[i].gameObject.SetActive(true);
            }
            else
            {
                CreateItemBox(data.listDataItemBoxSetup[i]);
            }
        }    
    }

    /// <summary>
    /// Clears every tile's highlight, then highlights only the first tile whose idItem equals
    /// idItemSelect; if none match, no tile is highlighted.
    /// </summary>
    void _CheckSelect()
    {
        for (int i = 0; i < itemBoxSetupLobby.Count; i++)
        {
            itemBoxSetupLobby[i].currentSelect = false;
            itemBoxSetupLobby[i]._SetSelect();

        }
        for (int i = 0; i < itemBoxSetupLobby.Count; i++)
        {
            if (itemBoxSetupLobby[i].data.idItem == data.idItemSelect)
            {
                itemBoxSetupLobby[i].currentSelect = true;
                itemBoxSetupLobby[i]._SetSelect();
                break;
            } 
        }
    }

    void CreateItemBox(ItemBoxSetUpLobby.Data _data)
    {
        ItemBoxSetUpLobby Clone = Instantiate(ItemBox);
        // SetParent keeps the world position by default, which can change the clone's scale, so
        // the scale is reset to one.
        Clone.transform.SetParent(Container);
        Clone.transform.localScale = Vector3.one;
        Clone._Init(_data);
        Clone.actionHandleOnClick = _HandleOnClickItemBox;
        Clone.gameObject.SetActive(true);
        // Added to the pool so later _Init calls reuse it instead of cloning again.
        itemBoxSetupLobby.Add(Clone);
    }

    void HandleSetPicCharacter(Texture2D _texture)
    {
        this.textureCharacter.texture = _texture;
    }
    void HandleSetPicBackground(Texture2D _texture)
    {
        this.textureBackground.texture = _texture;
    }

    public void _SetMode()
    {
        // Every tab starts pink, then the selected one is swapped to white. For selectMode 1,
        // listTabPink[1] is hidden and listTabWhite[1] is shown. Values other than 0, 1 or 2 leave
        // every tab pink.
        for (int i = 0; i < listTabPink.Count; i++)
        {
            listTabPink[i].SetActive(true);
        }
        for (int i = 0; i < listTabWhite.Count; i++)
        {
            listTabWhite[i].SetActive(false);
        }
        if(data.selectMode == 0)
        {
            listTabPink[data.selectMode].SetActive(false);
            listTabWhite[data.selectMode].SetActive(true);
        }
        if (data.selectMode == 1)
        {
            listTabPink[data.selectMode].SetActive(false);
            listTabWhite[data.selectMode].SetActive(true);
        }
        if (data.selectMode == 2)
        {
            listTabPink[data.selectMode].SetActive(false);
            listTabWhite[data.selectMode].SetActive(true);
        }
    }

    public override void OpenUI(System.Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        AnimLeft.Play("LeftAnimMoveIn");
        FinishOpenUI();
    }

    public override void CloseUI(System.Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        AnimLeft.Play("LeftAnimMoveOut");
        FinishCloseUI();
    }


    public void _HandleOnClickMode(int _idMode)
    {
        OnClickMode.Invoke(_idMode);
    }

    public void _HandleOnClickAlphaCharacter()
    {
        onClickAlphaCharacter.Invoke();
    }

    public void _HandleOnClickAlphaBackground()
    {
        onClickAlphaBackGround.Invoke();
    }

    public void _HandleOnClickItemBox(string _idItem)
    {
        Debug.Log(_idItem + "iditem");
        OnClickItemBox.Invoke(_idItem);
    }


}
