/*
 * Fills one gacha rate row. The rarity picture at indexRarity is kept active and every other one
 * is hidden, the colour sprite is picked by index, and the rate is printed with three decimals.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemRateGacha : MonoBehaviour
{
    public GameObject[] picRarity;

    public Sprite[] spColors;
    public Image imgColor;
    public Text txtNameCard;
    public Text txtRate; 

    private Data data;
    
    [System.Serializable]
    public class Data {
        public int indexRarity;
        public int indexColor;
        public string nameCard;
        public float ratePercent;
    }

    public void Init(Data _data) {
        data = _data;
        for (int i = 0; i < picRarity.Length; i++) {
            picRarity[i].SetActive(i == data.indexRarity);
        }
        imgColor.sprite = spColors[data.indexColor];
        
        txtNameCard.text = _data.nameCard;
        // n3 keeps three decimals, e.g. a rate of 2.5 shows as 2.500.
        txtRate.text = _data.ratePercent.ToString("n3");
    }
}
