/*
 * Requirement slot showing how many of an item the player has against how many are needed, and
 * colouring the owned count by whether it is enough. Init registers HandleTexture on the Data's
 * texture helper, so the icon appears when a texture is delivered.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeItemSlot : UIBase
{
    [System.Serializable]
    public class Data{
        public string idItem;
        public int currentItem;
        public int requestItem;
        public HelperTexture2D helperTexture;
        public Data(){
            helperTexture= new HelperTexture2D();
        }
    }
    private Data data;

    public Text tCurrentItem,tNeedItem;
    public RawImage rawImage;
    public void Init(Data _data){
        data = _data;
        data.helperTexture.SetActionTexture2D = HandleTexture;
        tCurrentItem.text = data.currentItem.ToString("N0");
        tNeedItem.text = data.requestItem.ToString("N0");
        _SetItemRequirement();
    }

    private void HandleTexture(Texture2D _texture){
        rawImage.texture = _texture;
    }

    public void _SetItemRequirement() {
        // Equal counts count as enough: 5 owned of 5 needed uses the second colour, while 4 of 5
        // uses the first.
        if (data.currentItem < data.requestItem) {
            tCurrentItem.color = new Color32(241,84,125, 255);
        }
        else {
            tCurrentItem.color = new Color32(2, 146, 255, 255);
        }
    }
}
