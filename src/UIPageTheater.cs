/*
 * Builds the theater page from a character image, a stage image and a row of selectable item
 * tiles. Images arrive later through HelperTexture2D callbacks, so each tile shows a loading
 * animation until its texture is delivered. UIPageTheater hides all tiles, then re-initialises
 * them by position and instantiates more when the data list is longer. Tile clicks pass the item
 * id up to onClickItemBoxVictory, and _CheckSelect highlights the tile whose id matches.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// One tile: it shows a name and a remote texture, is locked or clickable depending on LockOn, and
/// has a frame whose colour marks selection.
/// </summary>
public class ItemboxTheater : UIBase
{
    [System.Serializable]
    public class Data
    {
        public string   idItem;
        public string strName;
        public HelperTexture2D   helpTexture2D;
        public bool     LockOn;
        public Data()
        {
            idItem = "";
            strName = "";
            helpTexture2D = new HelperTexture2D();
            // Tiles start locked, so a Data built with defaults gives a disabled button.
            LockOn = true;
        }
    }
    public Data                             data;
    /// <summary>
    /// Set by UIPageTheater when it creates the tile and invoked with idItem on click. If it is
    /// null, a click does nothing.
    /// </summary>
    public System.Action<string>            actionHandleOnClickItem;
    public Animator                         animSpLoad;
    public RawImage                         itemImg;
    public GameObject                       lockImg;
    public Image                            frameSelected;
    public Text                             txtName;
    /// <summary>
    /// The image callback is registered after the name is set, so the loading animation shows until
    /// HelperTexture2D calls back.
    /// </summary>
    public void _Init(Data _data)
    {
        data = _data;
        txtName.text    =   data.strName;
        _SetImg();
        _SetLock();
    }

    public void HandleOnClickItem()
    {
        if(actionHandleOnClickItem != null )
        {
            actionHandleOnClickItem.Invoke(data.idItem);
        }
    }
    public void _SetImg()
    {
        animSpLoad.gameObject.SetActive(true);
        itemImg.gameObject.SetActive(false);
        // The callback checks the tile's data at arrival, so a reused tile only reacts to its current
        // data's texture.
        Data _owner = data;
        // Data is a plain class with no equality override, so this is a reference check against
        // the object captured when the callback was set.
        data.helpTexture2D.SetActionTexture2D = _t => { if (data == _owner) _HandleTexture2D(_t); };
    }

    public void _HandleTexture2D(Texture2D _texture2d)
    {
        animSpLoad.gameObject.SetActive(false);
        itemImg.texture = _texture2d;
        itemImg.gameObject.SetActive(true);
    }

    public void _SetSelect(bool _isSelect)
    {
        if (_isSelect )
        {
            frameSelected.color = Color.white;
        }
        else
        {
            frameSelected.color = Color.black;
        }
    }

    public void _SetLock()
    {
        if (data.LockOn)
        {
            lockImg.SetActive(true);
            // Expects a Button on the same GameObject, found by GetComponent on each call.
            GetComponent<Button>().interactable = false;
        }
        else
        {
            lockImg.SetActive(false);
            GetComponent<Button>().interactable = true;
        }
    }

}
/// <summary>
/// Theater page controller: it owns the tile pool and the two large images, and raises events for
/// the character, stage and tile clicks.
/// </summary>
public class UIPageTheater : UIBase
{
    [System.Serializable]
    public class Data
    {
        public bool                             isMuteDub;
        public HelperTexture2D                  textureCharacter;
        public HelperTexture2D                  textureStage;
        public List<ItemboxTheater.Data>        listDataItemTheater;
        public Data()
        {
            textureCharacter    =   new HelperTexture2D();
            textureStage        =   new HelperTexture2D();
            listDataItemTheater =   new List<ItemboxTheater.Data>();
        }
    }
    [System.Serializable]
    public class EventClickVictory : UnityEngine.Events.UnityEvent<string> { }

    public Data                             data;
    public UnityEngine.Events.UnityEvent    onClickAlphaDub;
    public UnityEngine.Events.UnityEvent    onClickAlphaStage;
    public Sprite                           spDefaultDub;
    public RawImage                         characterImg;
    public RawImage                         stageImg;
    public RectTransform                    Container;
    public ItemboxTheater                   itemboxTheater;
    public List<ItemboxTheater.Data>        listData;
    public List<ItemboxTheater>             listItemBoxTheater;
    public Animator                         animTheater;
    public EventClickVictory                onClickItemBoxVictory;

    public void _Init(Data _data)
    {
        data            =   _data;
        // When dubbing is not muted, the character image is cleared and waits for its texture
        // callback. When muted, it shows the default sprite's texture at once.
        if(!data.isMuteDub)
        {
            characterImg.texture        =   null;
            data.textureCharacter.SetActionTexture2D    =   _HandleSetPicCharacter;
        }
        else
        {
            characterImg.texture        =   spDefaultDub.texture;
        }

        // The stage image is always loaded through its callback and is not cleared beforehand, so
        // the previous stage texture stays until a new one arrives.
        data.textureStage.SetActionTexture2D    =   _HandleSetPicStage;

        CheckPoolObj();
    }
    private void CheckPoolObj()
    {
        // All tiles are hidden first, so tiles past the new data count stay hidden.
        for (int i = 0; i < listItemBoxTheater.Count; i++)
        {
            listItemBoxTheater[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < data.listDataItemTheater.Count; i++)
        {
            // Existing tiles are reused by position. Only tiles made in _CreateItemBoxTheater get
            // the click handler here, so pooled tiles keep whatever handler they already had.
            if (i < listItemBoxTheater.Count)
            {
                listItemBoxTheater[i]._Init(data.listDataItemTheater[i]);
                listItemBoxTheater[i].gameObject.SetActive(true);
            }
            else
            {
                _CreateItemBoxTheater(data.listDataItemTheater[i]);
            }
        }
    }

    public void _CheckSelect(string _id)
    {
        // Inactive tiles are compared as well. Matching uses string value equality, so every tile
        // sharing the id is highlighted and all others get the black frame.
        for (int i = 0; i < listItemBoxTheater.Count; i++)
        {
            if(listItemBoxTheater[i].data.idItem == _id)
            {
                listItemBoxTheater[i]._SetSelect(true);
            }
            else
            {
                listItemBoxTheater[i]._SetSelect(false);
            }
        }
    }

    private void _CreateItemBoxTheater(ItemboxTheater.Data _data)
    {
        ItemboxTheater  _ItemboxTheater  =   Instantiate(itemboxTheater);
        // SetParent keeps the world transform by default, which can change the local scale, so the
        // prefab's local scale is copied back afterwards.
        _ItemboxTheater.transform.SetParent(Container);
        _ItemboxTheater.transform.localScale    =   itemboxTheater.GetComponent<RectTransform>().localScale;
        _ItemboxTheater._Init(_data);
        _ItemboxTheater.actionHandleOnClickItem =   _HandleOnClickItemStage;
        _ItemboxTheater.gameObject.SetActive(true);
        listItemBoxTheater.Add(_ItemboxTheater);
    }

    private void _HandleSetPicCharacter(Texture2D _texture)
    {
        characterImg.texture =_texture;
    }

    private void _HandleSetPicStage(Texture2D _texture)
    {
        stageImg.texture = _texture;
    }
    public override void OpenUI(System.Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        animTheater.Play("AnimTheaterMoveIn");
        // FinishOpenUI is called in the same frame Play starts the clip, not when the clip
        // finishes; the close path does the same.
        FinishOpenUI();
    }
    public override void CloseUI(System.Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        animTheater.Play("AnimTheaterMoveOut");
        FinishCloseUI();
    }
    public void _HandleOnClickAlphaDub()
    {
        onClickAlphaDub.Invoke();
    }
    public void _HandleOnClickAlphaStage()
    {
        onClickAlphaStage.Invoke();
    }
    public void _HandleOnClickItemStage(string _idItem)
    {
        onClickItemBoxVictory.Invoke(_idItem);
    }
}
