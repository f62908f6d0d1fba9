/*
 * Shows a message popup whose text and mode come from client data. indexTypeMessage 0 selects the
 * confirm display and any other value the show display, and "no message" is used when no text is
 * stored. When the popup finishes closing it writes indexTypeMessage back to 0, so the next
 * message defaults to confirm unless its caller sets the value again.
 */
using DataStruct;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PopupMessage : PageBase
{
    UIPopupMessageBox uiPopupMessageBox;
    public UIPopupMessageBox.Data dataUI;

    UIPopupMessageBox.TypeDisplay typeMessage;
    string strMessage;
    int indexTypeMessage;

    public override void Init()
    {
        base.Init();
        uiPopupMessageBox = uiBase.GetComponent<UIPopupMessageBox>();
        dataUI = new UIPopupMessageBox.Data();
        strMessage = Bank.ClientData.GetData<string>("strMessage", "no message");
        indexTypeMessage = Bank.ClientData.GetData<int>("indexTypeMessage", 0);
        if (indexTypeMessage == 0)
        {
            typeMessage = UIPopupMessageBox.TypeDisplay.confirm;
        }
        else
        {
            typeMessage = UIPopupMessageBox.TypeDisplay.show;
        }
        OnLoadMessage();
    }

    void OnLoadMessage()
    {
        dataUI = new UIPopupMessageBox.Data()
        {
            _txtMessageBox = strMessage
        };
        uiPopupMessageBox.Init(dataUI, typeMessage);
        OpenPage();
    }

    protected override void ClosePopupFinish()
    {
        Bank.ClientData.SetData<int>("indexTypeMessage", 0,true);
        base.ClosePopupFinish();
    }

    public void OnClickConfirm()
    {
        SoundControlScript.PlaySound("pressbtn");
        // Confirm and cancel differ only in the result passed to ClosePopup.
        ClosePopup(true, 0.4f);
    }

    public void OnClickCancel()
    {
        SoundControlScript.PlaySound("pressbtn");
        ClosePopup(false, 0.4f);
    }

}
