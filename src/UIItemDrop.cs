/*
 * Displays one dropped item. Init stores the data and writes the count, so NumItemDrop 3 becomes
 * "x 3". HandleTexture2D assigns the picture on its own, so the image can be set before or after
 * Init.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIItemDrop : UIBase
{
    [System.Serializable]
    public class Data
    {
        public HelperTexture2D TextureAlbum;
        public int NumItemDrop;
        public Data()
        {
            TextureAlbum = new HelperTexture2D();
        }
    }
    public Data data;
    public RawImage imgItemDrop;
    public Text txtNumItemDrop;

   

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init(Data _data)
    {
        data = _data;
        txtNumItemDrop.text = "x "+data.NumItemDrop.ToString();
    }
    
    public void HandleTexture2D(Texture2D _texture)
    {
        imgItemDrop.texture = _texture;
    }
}
