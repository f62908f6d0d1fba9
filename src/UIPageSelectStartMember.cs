/*
 * Acts as a page wrapper. It passes member-selection data to its UISelectStartMember child and
 * detail data to its SetDetail child, and re-raises card picks and confirm clicks as its own
 * events. The nested Data class bundles both data types, but Init and InitSetDetail take them
 * separately.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class UIPageSelectStartMember : UIBase
{
    /// <summary>
    /// A UnityEvent with a string argument, marked serializable so listeners can be assigned in the
    /// Inspector. It carries the card id.
    /// </summary>
    [System.Serializable] public class EventSelectAlbum : UnityEvent<string> {}
    [System.Serializable]
    public class Data
    {
        public UISelectStartMember.Data dataSelectStartMember;
        public SetDetail.Data dataSetDetail;
        public Data()
        {
            dataSelectStartMember = new UISelectStartMember.Data();
            dataSetDetail = new SetDetail.Data();
        }
    }
    

    public EventSelectAlbum OnSelectCard;
    public UnityEvent OnClickConfirm;

    public UISelectStartMember.Data data; // data for all UISelectStartMember js
    public SetDetail.Data dataUiSetDetail; // data for all UiSetdetail js
    public UISelectStartMember uISelectStartMember; // UISelectStartMember js
    public SetDetail uiSetDetail;   // uiSetDetail js

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init(UISelectStartMember.Data _data)
    {
        data = _data;
        // The field and the child are handed the same Data reference.
        uISelectStartMember.Init(data); // Init data
    }

    public void InitSetDetail(SetDetail.Data _dataDetail) // init data  for SetDetail
    {
        dataUiSetDetail = _dataDetail;
        uiSetDetail.Init(dataUiSetDetail);
    }

    public void HandleSelectCard(string _idCard) // return idCard to UiPageSelectStartMember
    {
        // Forwards the id unchanged to every listener of OnSelectCard.
        OnSelectCard.Invoke(_idCard);
    }

    public void OnConfirm()
    {
        OnClickConfirm.Invoke();
    }


    public override void OpenUI(Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        GetComponent<Animator>().Play("UISelectStartMemberOpen"); //Open UI
        FinishOpenUI();
    }
    public override void CloseUI(Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        GetComponent<Animator>().Play("UISelectStartMemberClose"); // Close UI
        FinishCloseUI();
    }


}
