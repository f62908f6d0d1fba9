/*
 * Runs a character dialog popup. Init resets the view, shows a loading spinner, builds BoxDialog
 * data from each content's dialog text and registers the change and finish callbacks. As the box
 * advances, each step moves the member photo and spinner to the left or right anchor and shows
 * that step's tutorial sprite and pointer. When the dialog ends, it either raises OnFinishDialog
 * or places the lock button and a click pointer over rectClick.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIPopupDialog : UIBase
{
    [System.Serializable]
    public class Data
    {
        public Data()
        {
            nameMember = "";
            memberTexture = new HelperTexture2D();
            listDataContent = new List<DataStruct.DataContent>();
        }
        public string nameMember;
        public HelperTexture2D memberTexture;
        public List<DataStruct.DataContent> listDataContent;
        public bool isLockClick;
        public RectTransform rectClick;
    }
    public Data dataUI;
    public BoxDialog boxDialog;
    public RawImage memberPhoto;
    public Image imgTutorial;
    public RectTransform btnLockDialog;
    public ObjPointer objPointer;
    public RectTransform objSpLoading;

    public RectTransform pointLeft;
    public RectTransform pointRight;

    public UnityEvent OnFinishDialog;
    public UnityEvent OnClickLockBtn;

    public void Init(Data _data)
    {
        dataUI = _data;
        SetDefaultUI();
        objSpLoading.gameObject.SetActive(true);
        dataUI.memberTexture.SetActionTexture2D = HandleSetTexture;

        BoxDialog.Data dataBox = new BoxDialog.Data();
        dataBox.nameCharacter = dataUI.nameMember;

        // HandleChangeDialog uses the index it receives to read listDataContent, so the dialog
        // lines are added here in the same order as the content entries.
        for (int i =0; i < dataUI.listDataContent.Count;i++)
        {
            dataBox.listDataDialog.Add(dataUI.listDataContent[i].dialog.Get);
        }
        boxDialog.actionOnChange = HandleChangeDialog;
        boxDialog.actionFinishDialog = HandleFinishDialog;
        boxDialog.Init(dataBox);
    }
    void SetDefaultUI()
    {
        boxDialog.gameObject.SetActive(false);
        memberPhoto.gameObject.SetActive(false);
        imgTutorial.gameObject.SetActive(false);
        btnLockDialog.gameObject.SetActive(false);
        objPointer.SetCloseObj();
    }
    /// <summary>
    /// The box stays hidden after Init's SetDefaultUI until OpenUI activates and opens it.
    /// </summary>
    public override void OpenUI(Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        boxDialog.gameObject.SetActive(true);
        boxDialog.OpenBoxDialog();
        FinishOpenUI();
    }
    void HandleChangeDialog(int _index)
    {
        DataStruct.DataContent dataContent = dataUI.listDataContent[_index];
        if (dataContent.isSetRight)
        {
            SetRight();
        }
        else
        {
            SetLeft();
        }
        // A null sprite or rect in the entry leaves the tutorial image or pointer hidden for that
        // step.
        SetSpriteTutorial(dataContent.spTutorail);
        SetPointerTutorial(dataContent.rectPointer);
    }
    void SetRight()
    {
        memberPhoto.GetComponent<RectTransform>().position = pointRight.position;
        objSpLoading.position = pointRight.position;
        boxDialog.SetRigtht();
    }
    void SetLeft()
    {
        memberPhoto.GetComponent<RectTransform>().position = pointLeft.position;
        objSpLoading.position = pointLeft.position;
        boxDialog.SetLeft();
    }
    void SetSpriteTutorial(Sprite _sp)
    {
        imgTutorial.gameObject.SetActive(false);
        if (_sp != null)
        {
            imgTutorial.sprite = _sp;
            imgTutorial.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// The pointer is always closed first, so a null rect leaves it hidden. Otherwise the pointer
    /// moves to the rect's world position and shows as a click or focus marker.
    /// </summary>
    void SetPointerTutorial(RectTransform _rectT, bool _isClick = false)
    {
        objPointer.SetCloseObj();
        if (_rectT != null)
        {
            objPointer.GetComponent<RectTransform>().position = _rectT.position;
            if (_isClick)
            {
                objPointer.SetShowClick();
            }
            else
            {
                objPointer.SetShowFocus();
            }
        }
    }
    /// <summary>
    /// The texture is always stored, but the photo is revealed only while the spinner is still
    /// showing. After the dialog finishes or the UI closes, the spinner is off and a late texture
    /// stays hidden.
    /// </summary>
    void HandleSetTexture(Texture2D _texture)
    {
        memberPhoto.texture = _texture;

        if (!objSpLoading.gameObject.activeSelf)
        {
            return;
        }
        objSpLoading.gameObject.SetActive(false);
        memberPhoto.gameObject.SetActive(true);
    }
    void HandleFinishDialog()
    {
        boxDialog.gameObject.SetActive(false);
        objSpLoading.gameObject.SetActive(false);
        memberPhoto.gameObject.SetActive(false);

        // With isLockClick set, OnFinishDialog is not raised here; the flow continues through
        // HandleOnClickLockBtn and OnClickLockBtn.
        if (dataUI.isLockClick)
        {
            SetBtnClick(dataUI.rectClick);
        }
        else
        {
            OnFinishDialog.Invoke();
        }
    }
    /// <summary>
    /// Copies the target's world position and sizeDelta onto btnLockDialog and points a click
    /// marker at the target.
    /// </summary>
    public void SetBtnClick(RectTransform _rectT)
    {
        SetPointerTutorial(_rectT,true);
        btnLockDialog.position = _rectT.position;
        btnLockDialog.sizeDelta = _rectT.sizeDelta;
        btnLockDialog.gameObject.SetActive(true);
    }
    public void HandleOnClickLockBtn()
    {
        OnClickLockBtn.Invoke();
    }
    /// <summary>
    /// SetDefaultUI leaves the spinner alone, so it is hidden here to stop a later texture from
    /// revealing the photo.
    /// </summary>
    public override void CloseUI(Action _actionComplete = null)
    {
        objSpLoading.gameObject.SetActive(false);
        SetDefaultUI();
        base.CloseUI(_actionComplete);
        FinishCloseUI();
    }
}
