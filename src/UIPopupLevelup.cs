/*
 * Handles the level-up popup. Init writes the current and increased energy and card slot values
 * into their texts and plays the "ParLevelUp" particle under this object. CloseUI destroys that
 * particle by name before playing the close animation. The OK button raises onClickBtnOk.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

public class UIPopupLevelup : UIBase
{
    [System.Serializable]
    public class Data
    {
        public Data()
        {
            currentEnergyPlayer = 0;
            currentCardSlotPlayer = 0;
            upEnergyPlayer = 0;
            upCardSlot = 0;
        }

        public int currentEnergyPlayer;
        public int currentCardSlotPlayer;
        public int upEnergyPlayer;
        public int upCardSlot;
    }

    public UnityEvent onClickBtnOk;
    public Text currentEnergy;
    public Text upEnergy;
    public Text currentCardSlot;
    public Text upCardSlot;
    public Animator boxAnim;
    public Data data;

    public void Init(Data _data)
    {
        data = _data;

        // Values are shown as plain integers, for example 3 gives "3".
        currentEnergy.text = data.currentEnergyPlayer.ToString();
        upEnergy.text = data.upEnergyPlayer.ToString();

        currentCardSlot.text = data.currentCardSlotPlayer.ToString();
        upCardSlot.text = data.upCardSlot.ToString();

        // This particle name must match the one CloseUI passes to DestroyPar.
        ManagerParticleScript.PlayParticle("ParLevelUp", gameObject.transform);
    }
    public void HandleOnClickOk()
    {
        onClickBtnOk.Invoke();
    }
    public override void OpenUI(Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        boxAnim.Play("OpenUi");
        FinishOpenUI();
    }
    public override void CloseUI(Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        ManagerParticleScript.DestroyPar("ParLevelUp");
        boxAnim.Play("CloseUi");
        FinishCloseUI();
    }
}
