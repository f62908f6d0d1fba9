/*
 * Shows an item picture that arrives later through a HelperTexture2D callback.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ItemBoxPrefab : UIBase
{
    [System.Serializable]
    public class Data
    {
        public HelperTexture2D itemTexture;

        public Data()
        {
            itemTexture = new HelperTexture2D();
        }
    }

    private Data dataItem;
    public RawImage itemPic;

    public void Init(Data _data)
    {
        dataItem = _data;
        // Registers HandleSetTexture as the helper's callback; the picture changes only when that
        // callback runs with a texture.
        dataItem.itemTexture.SetActionTexture2D = HandleSetTexture;
    }

    private void HandleSetTexture(Texture2D _texture)
    {
        itemPic.texture = _texture;
    }
}
