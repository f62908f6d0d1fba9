/*
 * Shows the player's experience result for one song. Init fills the level, the exp texts and the
 * bar from Data, picks the difficulty label and fills the item slots. AnimExpUp then passes new
 * values to the single gate component and stores a callback, which HandleLevelUp runs when it is
 * called. CloseUI stops the gate before the close clip plays.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIPageResultUser : UIBase
{
    [System.Serializable]
    public class Data
    {
        public string NameAlbum;
        public int LevelSelectMode;
        public float ExpPlus;
        public int LevelUser;
        public float ExpCurrent;
        public float ExpMax;
        public UIUpdateGate.AnimData animdata;
        public List<ItemPrefab.Data> dataUiItemDrop;
        public Data()
        {
            NameAlbum = "";
            LevelSelectMode = 0;
            ExpPlus = 0;
            LevelUser = 0;
            ExpCurrent = 0;
            ExpMax = 0;
            dataUiItemDrop = new List<ItemPrefab.Data>();
            animdata = new UIUpdateGate.AnimData();
        }
    }
    public UnityEvent OnClickOk;
    System.Action actionAnimExpUp;
    public Data data;
    public Text txtNameAlbum;
    public Image imgLevelMode;
    public Text txtLevelMode;
    public List<Sprite> SpLevelMode;

    public Image ImgUpdateGate;// Image Update Gate
    public UIUpdateGate ImgUpdateGateScript; // Image Update Gate
    public Image ImgLevelUp;
    public Text txtExpPlus;
    public Text txtLevelUser;
    public Text txtExpCurrent;
    public Text txtExpMax;
    public List<ItemPrefab> ObjuiItemDrop;

    private float CountExpCurrent = 0;
    private float currentNew = 0;
    private float newExpNew = 0;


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
        // The level-up image is hidden on every Init, so a reused page starts without it.
        ImgLevelUp.gameObject.SetActive(false);
        // ExpCurrent 250 with ExpMax 1000 fills the bar to 0.25, which becomes the starting fill
        // for the animation that follows.
        ImgUpdateGate.fillAmount = data.ExpCurrent / data.ExpMax;
        txtNameAlbum.text = data.NameAlbum ; 
        txtExpPlus.text = "+ "+data.ExpPlus.ToString("n0");
        txtLevelUser.text = data.LevelUser.ToString("n0");
        txtExpCurrent.text = data.ExpCurrent.ToString("n0");
        txtExpMax.text = "/ "+data.ExpMax.ToString("n0");
        CheckLevelSelectMode();
        SetItemDrop();
    }

    //----------------------------------------- Show UI --------------------------------------
    public override void OpenUI(Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        GetComponent<Animator>().Play("UIPageResultUserAnimOpen");
        FinishOpenUI();
    }
    public override void CloseUI(Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        // Stopping the gate first keeps its Update from writing to the bar or raising OnLevelUp
        // while the page closes.
        ImgUpdateGateScript.StopAnimGate();
        GetComponent<Animator>().Play("UIPageResultUserAnimClose");
        FinishCloseUI();
    }
    //---------------------------------------- Check UI --------- ------------------
    public void SetItemDrop()
    {
        for(int i = 0; i < ObjuiItemDrop.Count; i++)
        {
            
            // Slot i is filled when i + 1 <= count, which is the same as i < count. With 2 drops
            // and 4 slots, slots 0 and 1 are initialised and slots 2 and 3 are hidden. Filled
            // slots are not reactivated here.
            if(i+1 <= data.dataUiItemDrop.Count)
            {
                ObjuiItemDrop[i].Init(data.dataUiItemDrop[i]);
            }else
            {
                ObjuiItemDrop[i].gameObject.SetActive(false);
            }
            
        }

    }
    /// <summary>
    /// Values outside 0 to 3 keep the previous sprite and label. SpLevelMode needs four entries.
    /// </summary>
    public void CheckLevelSelectMode()
    {
        if(data.LevelSelectMode == 0)
        {
            imgLevelMode.sprite = SpLevelMode[0];
            txtLevelMode.text ="Easy";
        }else if(data.LevelSelectMode == 1)
        {
            imgLevelMode.sprite = SpLevelMode[1];
            txtLevelMode.text ="Normal";
        }else if(data.LevelSelectMode == 2)
        {
            imgLevelMode.sprite = SpLevelMode[2];
            txtLevelMode.text ="Hard";
            
        }else if(data.LevelSelectMode == 3)
        {
            imgLevelMode.sprite = SpLevelMode[3];
            txtLevelMode.text ="Expert";
        }
    }
    //-------------------------------------------------- play animation --------------------------
     public void AnimExpUp(UIUpdateGate.AnimData _animdata ,System.Action _actionAnimExpUp = null)
     {
        // The callback is stored before the gate starts, so it is in place when the gate reports
        // back.
        actionAnimExpUp = _actionAnimExpUp;
        ImgUpdateGateScript.Init(_animdata);
     }
     public void HandleLevelUp()
     {
        // Runs the stored callback on every call. Nothing happens if no callback was given.
        if(actionAnimExpUp != null)
        {
            actionAnimExpUp();
        }
     }
     public void OnClickOkDown()
     {
        OnClickOk.Invoke();
     }
}
