/*
 * Shows an item count at once and an item image once its texture arrives. The image stays hidden
 * from Init until HandleTexture2D receives a texture from the HelperTexture2D callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class boxItem : UIBase
{
    public RawImage imgItem;
    public Text numItem;

    public Data data;

    [System.Serializable]
    public class Data
    {
        public HelperTexture2D _item = new HelperTexture2D();
        public int _numItem = 0;
    }

    public void Init(Data _data)
    {
        data = _data;
        numItem.text = data._numItem.ToString();
        // Hidden so an empty or stale image does not show before the texture is supplied.
        imgItem.gameObject.SetActive(false);
        data._item.SetActionTexture2D = HandleTexture2D;

    }

    /// <summary>
    /// The image becomes visible only when this callback runs.
    /// </summary>
    public void HandleTexture2D(Texture2D _texture)
    {
        imgItem.texture = _texture;
        imgItem.gameObject.SetActive(true);
    }
}
