/*
 * One selectable tile in the lobby setup grid. _Init stores a Data record, shows the name bar only
 * when there is a name, starts waiting for the picture and applies the lock. The owning page sets
 * currentSelect and calls _SetSelect to colour the frame. A click passes the record's idItem to
 * actionHandleOnClick.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemBoxSetUpLobby : UIBase
{
    [System.Serializable]
    public class Data
    {
        public string idItem;
        public string strName;
        public HelperTexture2D helpTexture2D;
        public bool LockOn;


        public Data()
        {
            idItem = "";
            strName = "";
            helpTexture2D = new HelperTexture2D();
            // New records start locked, so a tile is not clickable until the caller clears LockOn.
            LockOn = true;
        }
    }
    public Data data;

    public System.Action<string> actionHandleOnClick;
    public Animator animSpLoad;
    public RawImage itemImg;
    public GameObject lockImg;
    public bool currentSelect;
    public Image frameSelected;

    public GameObject objBar;
    public Text txtName;

    public void _Init(Data _data)
    {
        data = _data;

        if (!string.IsNullOrEmpty(data.strName))
        {
            objBar.SetActive(true);
            txtName.text = data.strName;
        }
        else
        {
            objBar.SetActive(false);
        }
        _SetImg();
        _SetLock();
    }

    public void _SetSelect()
    {
        if (currentSelect == true)
        {
            // White frame marks the selected tile, black marks all others; currentSelect must be
            // set before this call.
            frameSelected.color = Color.white;
        }
        else
        {
            frameSelected.color = Color.black;
        }
    }

    public void HandleOnClick()
    {
        if (actionHandleOnClick != null)
        {
            actionHandleOnClick.Invoke(data.idItem);
        }
    }

    public void _SetImg()
    {        
        animSpLoad.gameObject.SetActive(true);
        itemImg.gameObject.SetActive(false);
        // Remembers which record asked for the picture. The callback reads the data field when it
        // fires, so after the tile is re-initialised with another record, a late texture for the
        // old one is ignored.
        Data _owner = data;
        data.helpTexture2D.SetActionTexture2D = _t => { if (data == _owner) _HandleTexture2D(_t); };
    }

    public void _HandleTexture2D(Texture2D _texture2d)
    {
        animSpLoad.gameObject.SetActive(false);
        itemImg.texture = _texture2d;
        itemImg.gameObject.SetActive(true);
    }

    public void _SetLock()
    {
        if (data.LockOn)
        {

            lockImg.SetActive(true);
            // Needs a Button on the same GameObject; a locked tile also shows the lock overlay.
            this.GetComponent<Button>().interactable = false;
        }
        else
        {
            lockImg.SetActive(false);
            this.GetComponent<Button>().interactable = true;
        }

    }
}
