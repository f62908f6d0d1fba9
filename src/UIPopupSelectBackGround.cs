/*
 * Shows a popup of background slots with one highlighted as selected, reusing slot objects across
 * calls. _Init stores the data, hides every slot and re-initialises or creates one slot per entry.
 * It then clears all highlights and highlights the slot whose idBG matches idSelect. Created slots
 * report clicks through their lock and unlock callbacks, which this popup forwards as UnityEvents
 * with the background id. The back button is forwarded the same way.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

public class UIPopupSelectBackGround : UIBase
{
    public Data data;
    public BackGroundSlot backgroundSlot;

    public UIPopupSelectBackGround.EventClickSlot OnClickBackGroundItemSlotLock;
    public UIPopupSelectBackGround.EventClickSlot OnClickBackGroundItemSlotUnlock;
    public UnityEvent onClickBackBtn;
    public RectTransform container;

    /// <summary>
    /// A serialized pool: it can hold slots set up in the scene and grows as _CreateBackGroundSlot
    /// adds instances.
    /// </summary>
    [SerializeField]
    public List<BackGroundSlot> listBackGroundSlot;

    public Animator animBoxBG;
    public Animator animBtn;

    #region Data
    [System.Serializable]
    public class EventClickSlot : UnityEvent<string>
    {
    }
    
    [System.Serializable]
    public class Data {
        public List<BackGroundSlot.Data> listdataBackGroundSlot;
        public string idSelect;

        public Data() {
            listdataBackGroundSlot = new List<BackGroundSlot.Data>();
            idSelect = "0";
        }
        
    }
    #endregion

    public void _Init(Data _data) {
        data = _data;

        CheckPoolObj();
        _CheckSelect();
    }

    private void CheckPoolObj () {
        for (int i = 0; i < listBackGroundSlot.Count; i++) {
            listBackGroundSlot[i].gameObject.SetActive(false);
        }
        // Index i reuses slot i when the pool has one and otherwise creates a slot, so 2 pooled
        // slots and 4 entries re-initialise two and create two.
        for (int i = 0; i < data.listdataBackGroundSlot.Count; i++) {
            if (i < listBackGroundSlot.Count) {
                listBackGroundSlot[i]._Init(data.listdataBackGroundSlot[i]);
                listBackGroundSlot[i].gameObject.SetActive(true);
            }
            else {
                _CreateBackGroundSlot(data.listdataBackGroundSlot[i]);
            }
        }
    }

    private void _CreateBackGroundSlot(BackGroundSlot.Data _data) {
        BackGroundSlot backgroundSlotCreate = Instantiate<BackGroundSlot> (backgroundSlot, transform.position, Quaternion.identity);
        backgroundSlotCreate._Init(_data);
        backgroundSlotCreate.transform.SetParent(container);
        // Scale is set after parenting, because SetParent keeps the world transform and would
        // otherwise leave a scale relative to container.
        backgroundSlotCreate.transform.localScale = new Vector3(1, 1, 1);
        backgroundSlotCreate.actionHandleOnClickLock = _HandleOnClickBackGroundItemSlotLock;
        backgroundSlotCreate.actionHandleOnClickUnlock = _HandleOnClickBackGroundItemSlotUnlock;
        backgroundSlotCreate.gameObject.SetActive(true);
        listBackGroundSlot.Add(backgroundSlotCreate);
    }

    /// <summary>
    /// Every slot is reset first so at most one highlight remains. The second loop stops at the
    /// first matching idBG, and if none matches, no slot is highlighted.
    /// </summary>
    private void _CheckSelect() {
        for (int i = 0; i < listBackGroundSlot.Count; i++) {
            listBackGroundSlot[i].currentSelect = false;
            listBackGroundSlot[i]._SetSelect();
        }
        for (int i = 0; i < listBackGroundSlot.Count; i++) {
            if (listBackGroundSlot[i].data.idBG == data.idSelect) {
                listBackGroundSlot[i].currentSelect = true;
                listBackGroundSlot[i]._SetSelect();
                break;
            }
        }
    }

    public override void OpenUI(System.Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        animBoxBG.Play("AnimBoxBGMoveIn");
        animBtn.Play("BackButtonOpen");
        FinishOpenUI();
        
    }

    public override void CloseUI(System.Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        animBoxBG.Play("AnimBoxBGMoveOut");
        animBtn.Play("BackButtonClose");
        FinishCloseUI();
    }

    public void _HandleOnClickBackGroundItemSlotLock(string _idMember) {
        OnClickBackGroundItemSlotLock.Invoke(_idMember);
    }

    public void _HandleOnClickBackGroundItemSlotUnlock(string _idMember) {
        OnClickBackGroundItemSlotUnlock.Invoke(_idMember);
    }

    public void _HandleOnClickBackBtn () {
        onClickBackBtn.Invoke();
    }
}
