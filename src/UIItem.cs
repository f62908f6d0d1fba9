/*
 * Displays one item's count as text and its image, which arrives later through the item's
 * HelperTexture2D callback. A loading object stays visible until then. A click reports the item's
 * idItem through OnClickMouseDown.
 */
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;

public class UIItem : UIBase
{
    public EventClick OnClickMouseDown;
    public Data data;
  
    public Text txtItemCount;
    public RawImage imgItem;
    public GameObject spLoad;
   
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
    [System.Serializable]
    public class EventClick : UnityEvent<string>
    {
    }
    [System.Serializable]
    public class Data
    {
      
        public string idItem;
        public int itemCount;
        public HelperTexture2D ImgItem;
      
        public Data()
        {
            idItem = "";
            itemCount = 0;
            ImgItem = new HelperTexture2D();
        }
    }

   

 
    public void Init(Data _data)
    {
        data = _data;
        // The spinner is shown and the image hidden until HandleTexture2D runs, so a reused card
        // hides its previous picture while the new one loads.
        spLoad.gameObject.SetActive(true);
        imgItem.gameObject.SetActive(false);
        data.ImgItem.SetActionTexture2D = HandleTexture2D;
        // For example, an itemCount of 1500 shows "x 1,500" in an English culture.
        txtItemCount.text = "x " + data.itemCount.ToString("n0");
     
    }

    public void HandleTexture2D(Texture2D _texture)
    {
        spLoad.gameObject.SetActive(false);
        imgItem.texture = _texture;
        imgItem.gameObject.SetActive(true);
    }

 


    public void OnClickItem()
    {
        OnClickMouseDown.Invoke(data.idItem);
    }

  
}
