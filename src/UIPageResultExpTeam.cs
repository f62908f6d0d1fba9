/*
 * Shows the team's experience results across a row of card slots. Init fills each exp row from the
 * index-aligned lists in Data and shows either a card or a blank placeholder in each slot.
 * AnimExpUp then passes new animation data to the gate whose card id matches. HandleLevelUp counts
 * reports, and when the count reaches the number of entries, the stored callback runs half a
 * second later. ExpPlus, LevelCurrent, LevelMax, ExpCurrent and ExpMax must hold at least as many
 * entries as listdataGateExp.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIPageResultExpTeam : UIBase
{
    [System.Serializable]
    public class Data
    {
        public List<int> ExpPlus; //number exp gain
        public List<int> LevelCurrent; //Level card
        public List<int> LevelMax; //Level max card
        public List<float> ExpCurrent; // curent exp
        public List<float> ExpMax; // exp max card by level
        public List<UICardMember.Data> listdataCard; // infomation card
        public List<UIUpdateGateExpTeam.AnimData> listdataGateExp; // infomation animation
        public Data()
        {
            ExpPlus = new List<int>();
            LevelCurrent = new List<int>();
            LevelMax = new List<int>();
            ExpCurrent = new List<float>();
            ExpMax = new List<float>();
            listdataCard = new List<UICardMember.Data>();
            listdataGateExp =  new List<UIUpdateGateExpTeam.AnimData>();
        }
    }
    public UnityEvent OnClickOk;
    System.Action actionAnimExpUp;
    public Data data;
    public List<UICardMember> listCardMember; 
    public List<Image> ImgBlankCard;
    public List<Text> txtLevel; // level card
    public List<Text> txtLevelMax; // number max level card
    public List<Text> txtExpPlus; // number exp gain
    public List<Text> txtExpCurrent; // number exp card
    public List<Text> txtExpMax; // number exp max
    public List<Image> ImgExpBar; // Image exp bar
    public List<UIUpdateGateExpTeam> ImgUpdateGate; 
    private int MaxAnim;
    private int countAnim;
    public void Init(Data _data)
    {
        data = _data;
        SetGateExp();
        CheckCard();
    }

    public override void OpenUI(Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        GetComponent<Animator>().Play("UIResultExpTeamAnimOpen");
        FinishOpenUI();
    }
    public override void CloseUI(Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        GetComponent<Animator>().Play("UIResultExpTeamAnimClose");
        FinishCloseUI();
    }

    /// <summary>
    /// The number of rows comes from ImgExpBar.Count, so every text list and ImgUpdateGate must be
    /// at least that long. Rows past listdataGateExp.Count are hidden.
    /// </summary>
    private void SetGateExp()
    {
        for(int i = 0; i < ImgExpBar.Count; i++)
        {
            if(i < data.listdataGateExp.Count)
            {
                txtLevel[i].text = data.LevelCurrent[i].ToString();
                txtLevelMax[i].text = "/ "+data.LevelMax[i].ToString();
                txtExpPlus[i].GetComponent<Animator>().Play("ExpPlusAnim");
                txtExpPlus[i].text = "+ "+ data.ExpPlus[i].ToString("n0");
                txtExpCurrent[i].text = data.ExpCurrent[i].ToString("n0");
                txtExpMax[i].text = "/ "+data.ExpMax[i].ToString("n0");
                // Only the card id is copied into the gate here. AnimExpUp later matches incoming
                // data against it, so a row whose id is not set here never animates.
                ImgUpdateGate[i].animdata.idCard = data.listdataGateExp[i].idCard;
                ImgUpdateGate[i].gameObject.SetActive(true);
                // ExpCurrent 300 with ExpMax 1200 fills the bar to 0.25.
                ImgExpBar[i].fillAmount = data.ExpCurrent[i] / data.ExpMax[i];
                
                
            }else
            {
                txtExpPlus[i].text = "";
                ImgUpdateGate[i].gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Each slot is hidden first, then either initialised and shown or replaced by its blank
    /// placeholder. ImgBlankCard needs as many entries as listCardMember.
    /// </summary>
    private void CheckCard()
    {
        for(int i = 0; i < listCardMember.Count; i++)
        {
            listCardMember[i].gameObject.SetActive(false);
            if(i < data.listdataCard.Count)
            {
                ImgBlankCard[i].gameObject.SetActive(false);
                listCardMember[i].Init(data.listdataCard[i],UICardMember.TypeDisplay.Default,UICardMember.TypeFrame.Default,UICardMember.TypePointShow.none);
                listCardMember[i].gameObject.SetActive(true);
            }else
            {
                ImgBlankCard[i].gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// The gate list is replaced and the counter reset before any gate starts, because
    /// HandleLevelUp compares its count against MaxAnim. Each entry starts at most one gate: the
    /// first one whose stored idCard matches, after which the inner loop breaks.
    /// </summary>
    public void AnimExpUp(List<UIUpdateGateExpTeam.AnimData> _animdata, System.Action _actionAnimExpUp = null)
    {
        data.listdataGateExp = _animdata;
        MaxAnim = data.listdataGateExp.Count;
        countAnim = 0;
        actionAnimExpUp = _actionAnimExpUp;

        for(int i = 0; i < data.listdataGateExp.Count; i++)
        {
           for(int j = 0; j < ImgUpdateGate.Count; j++)
           {
               if(data.listdataGateExp[i].idCard == ImgUpdateGate[j].animdata.idCard)
               {
                   ImgUpdateGate[j].Init(data.listdataGateExp[i]); 
                   break;
               }
               
           }
            
        }
    }
    // call data ui ImgUpdateGate
    public void HandleLevelUp()
    {
        // Each call counts one report. With MaxAnim 3, the third call and any later call schedule
        // DelayAnimExp 0.5 s later through Invoke, which finds the method by its name.
        countAnim = countAnim +1;
        if(countAnim >= MaxAnim)
        {
            Invoke("DelayAnimExp",0.5f);
        }
    }
    // Delay after animation exp finish
    private void DelayAnimExp()
    {
        // The callback is optional. When it is null, nothing runs after the delay.
        if(actionAnimExpUp != null)
        {
            actionAnimExpUp();
        }
    }
    // call Event OnClickOk
    public void OnClickOkDown()
    {
        OnClickOk.Invoke();
    }
}
