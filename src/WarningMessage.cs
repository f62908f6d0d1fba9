/*
 * Scene singleton that shows one warning at a time and passes the button choice once to whichever
 * callback is pending.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Connection warning popup of the scene. It shows the message with retry and cancel, then calls
/// back with default data, whether the user chose retry, and the request to retry.
/// </summary>
public class WarningMessage : MonoBehaviour
{
    protected static WarningMessage warningMessage;

    public GameObject objWarning;
    public Text txtMessage;

    private Action<bool> actionClose;

    protected static WarningMessage getInstance
    {
        get
        {
            if (warningMessage == null)
            {
                // The instance is looked up lazily from the scene, so it stays null if no
                // WarningMessage is present.
                warningMessage = FindObjectOfType<WarningMessage>();
            }

            return warningMessage;
        }
    }

    public static void CallMessage<T>(string _strMessage, Action<T, bool, string> _actionClose, string _path)
    {
        // The result argument is always default(T), for example null for a reference type or 0 for
        // int.
        getInstance.OpenMessage(_strMessage, _isReconnect => _actionClose(default(T), _isReconnect, _path));
    }

    public static void CallMessage<T>(string _strMessage, Action<T, bool, Bank.ConnectAssetBundles.DataAssetBundle> _actionClose, Bank.ConnectAssetBundles.DataAssetBundle _dataAsset)
    {
        getInstance.OpenMessage(_strMessage, _isReconnect => _actionClose(default(T), _isReconnect, _dataAsset));
    }

    protected void OpenMessage(string _strMessage, Action<bool> _actionClose)
    {
        // Opening again before a close replaces the pending callback, so the earlier one is never
        // called.
        actionClose = _actionClose;
        txtMessage.text = _strMessage;
        objWarning.SetActive(true);
    }

    public void OnClickRetry()
    {
        CloseMessage(true);
    }

    public void OnClickCancel()
    {
        CloseMessage(false);
    }

    protected void CloseMessage(bool _isReconnect)
    {
        objWarning.SetActive(false);
        // The callback is cleared before it is invoked, so a callback that opens a new message
        // keeps its new callback, and a second click calls nothing.
        Action<bool> action = actionClose;
        actionClose = null;
        if (action != null) action(_isReconnect);
    }
}
