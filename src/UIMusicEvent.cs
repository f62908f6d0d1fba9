/*
 * Shows one song entry for an event: its name, its energy cost and a marker for the selected
 * difficulty. It also shows a coloured marker for each of Red, Green and Blue that is positive,
 * and up to listImgItemDrop.Count drop-item slots. Init applies a Data record in that order, and
 * OnclickLiveDown reports the selected level and song id through OnClickLive.
 */
using UnityEngine.Events;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIMusicEvent : UIBase
{
    public EventClickLevel OnClickLive;
    public Data data;
    public Text TxtNameMusic;
    public List<ItemPrefab> listImgItemDrop;
    public Image ImgEasy;
    public Image ImgNormal;
    public Image ImgHard;
    public Image ImgExpert;
    public Text TxtEnergyUse;
    public Image ImgBlue;
    public Image ImgGreen;
    public Image ImgRed;

    private float perRed;
    private float perGreen;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

  
    [System.Serializable]
    public class EventClickLevel : UnityEvent<int,string>{
    }

        [System.Serializable]
        public class Data
        {

            public string IdMusic;
            public string NameMusic;
            public int LevelSelect;
            public float Red;
            public float Green;
            public float Blue;
            public float MaxNote;
            public List<ItemPrefab.Data> listSpItemDrop ;
            public int EnergyUse;
     
            public Data()
            {
                IdMusic = "";
                NameMusic = "";
                LevelSelect = 0;
                Red = 0;
                Green = 0;
                Blue = 0;
                listSpItemDrop = new List<ItemPrefab.Data>();
                EnergyUse = 0;
            }
        }
    public void Init(Data _data)
    {
        data = _data;
        TxtNameMusic.text = data.NameMusic;
        TxtEnergyUse.text = data.EnergyUse.ToString();
        CheckLevelSelect();
        CheckRGB();
        SetItemDrop();

     
    }
    /// <summary>
    /// Slot i is shown and filled when data has an entry i, and any extra slots are hidden. Data
    /// entries beyond the slot count are not displayed. Example: 4 slots and 2 drops show slots 0-1
    /// and hide slots 2-3.
    /// </summary>
    void SetItemDrop()
    {
        for(int i = 0; i < listImgItemDrop.Count; i++){
            if(i<data.listSpItemDrop.Count){
                listImgItemDrop[i].gameObject.SetActive(true);
                listImgItemDrop[i].Init(data.listSpItemDrop[i]);
            }else{
                listImgItemDrop[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// All four markers are hidden first so that at most one stays visible. LevelSelect values 0 to
    /// 3 map to easy, normal, hard and expert, and any other value leaves none shown.
    /// </summary>
    void CheckLevelSelect(){
        ImgEasy.gameObject.SetActive(false);
        ImgNormal.gameObject.SetActive(false);
        ImgHard.gameObject.SetActive(false);
        ImgExpert.gameObject.SetActive(false);
        if(data.LevelSelect==0){
            ImgEasy.gameObject.SetActive(true);
        }else if(data.LevelSelect==1){
            ImgNormal.gameObject.SetActive(true);
        }else if(data.LevelSelect==2){
            ImgHard.gameObject.SetActive(true);
        }else if(data.LevelSelect==3){
            ImgExpert.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Each marker depends only on its own value being above zero. For example, Red 0.5, Green 0
    /// and Blue 2 show the red and blue markers.
    /// </summary>
    void CheckRGB(){
        ImgRed.gameObject.SetActive(data.Red > 0);
        ImgBlue.gameObject.SetActive(data.Blue > 0);
        ImgGreen.gameObject.SetActive(data.Green > 0);
    }

    public void OnclickLiveDown(){
        OnClickLive.Invoke(data.LevelSelect,data.IdMusic);
    }
   

}
