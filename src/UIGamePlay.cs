/*
 * Relays lane down, hold and exit calls to controllerBtn, passing the lane number through
 * unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGamePlay : UIBase
{
    public ControllerbtnCanvas controllerBtn;

    public void SendHandleDown(int _Lane)
    {
        controllerBtn.HandleBtnNoteDown(_Lane);
    }
    public void SwndHandleHold(int _lane)
    {
        controllerBtn.HandleBtnHold(_lane);
    }
    public void SebdHandleExit(int _lane)
    {
        controllerBtn.HandleExitHold(_lane);
    }
}
