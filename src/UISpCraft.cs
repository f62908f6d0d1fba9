/*
 * Shows a crafting panel for one item: its name, target and current amounts, item count, money and
 * a fill gauge. The item image stays hidden until its HelperTexture2D callback delivers a texture.
 * OnChooseItem re-raises a press as OnClickChooseItem.
 */
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;

public class UISpCraft : UIBase
{
    public UnityEvent OnClickChooseItem;
    public Data data;
    public Text txtNameItem;
    public Text txtSpTarGet;
    public Text txtSpCurrent;
    public Text txtItemCount;
    public Text txtMoney;
    public RawImage imgItem;
    public Image GateSp;
    
   

 
    [System.Serializable]
    public class Data
    {
       
        public string NameItem;
        public HelperTexture2D ImgItem;
        public float SpTarget;
        public float SpCurrent;
        public int ItemCount;
        public int Money;
        public Data()
        {
            NameItem = "";
            ImgItem = new HelperTexture2D();
            SpTarget = 0;
            SpCurrent = 0;
            ItemCount = 0;
            Money = 0;
        }
    }

    public void Init(Data _data)
    {
        data = _data;
        txtNameItem.text = data.NameItem;
        imgItem.gameObject.SetActive(false);
        data.ImgItem.SetActionTexture2D = HandleTexture2D;
        txtSpTarGet.text = data.SpTarget.ToString("n0");
        txtSpCurrent.text = data.SpCurrent.ToString("n0");
        txtItemCount.text = "x "+data.ItemCount.ToString();
        txtMoney.text = data.Money.ToString("n0");
        // The gauge shows the remainder of current over target as a fraction. SpCurrent 250 with
        // SpTarget 100 gives 50 / 100 = 0.5, and 100 of 100 gives 0, an empty gauge.
        GateSp.fillAmount = data.SpCurrent % data.SpTarget / data.SpTarget;
    }

    public void OnChooseItem()
    {
        OnClickChooseItem.Invoke();
    }

    public void HandleTexture2D(Texture2D _texture)
    {
        imgItem.texture = _texture;
        imgItem.gameObject.SetActive(true);
    }
    
}
