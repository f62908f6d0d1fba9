/*
 * Login screen. Init writes the version label and a fixed prompt, then hides every button and the
 * fade backdrop. SetOpenBtnStart shows the start button, and OpenButtonLogin swaps it for the
 * three login buttons and the backdrop. Each click handler only raises its UnityEvent. OpenUI
 * starts a particle coroutine and calls FinishOpenUI at once, without waiting for it.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIPageLogin : UIBase
{
    public UnityEvent OnButtonFBClick;
    public UnityEvent OnButtonGoogleClick;
    public UnityEvent OnButtonGuestClick;
    public UnityEvent OnButtonTouchToStart;

    public Text txtVersion;
    public Text loginTxt;

    public Button buttonFB;
    public Button buttonGoogle;
    public Button buttonGuest;
    public Button buttonStart;
    public GameObject fadeBack;
    public Transform posPlayLogo;
    public Transform PosPlaySmoke;
    /// <summary>
    /// Holds the enumerator of the coroutine started in OpenUI.
    /// </summary>
    private System.Collections.IEnumerator playPar;

    public void Init(string _version)
    {
        txtVersion.text = "CBT Version " + _version;
        loginTxt.text = "กรุณาเข้าสู่ระบบ";
        buttonFB.gameObject.SetActive(false);
        buttonGoogle.gameObject.SetActive(false);
        buttonGuest.gameObject.SetActive(false);
        buttonStart.gameObject.SetActive(false);
        fadeBack.SetActive(false);
    }

    public void SetOpenBtnStart()
    {
        buttonStart.gameObject.SetActive(true);
    }

    public void OpenButtonLogin()
    {
        // Hiding the start button keeps only the login choices visible.
        buttonStart.gameObject.SetActive(false);
        buttonFB.gameObject.SetActive(true);
        buttonGoogle.gameObject.SetActive(true);
        buttonGuest.gameObject.SetActive(true);
        fadeBack.SetActive(true);
    }

    public void HandleClickFB()
    {
        OnButtonFBClick.Invoke();
    }
    public void HandleClickGoogle()
    {
        OnButtonGoogleClick.Invoke();
    }
    public void HandleClickGuest()
    {
        OnButtonGuestClick.Invoke();
    }
    public void HandleClickToStart()
    {
        OnButtonTouchToStart.Invoke();
    }

    private System.Collections.IEnumerator PlayParticle()
    {
        // After a 0.8-second wait, plays the logo particle at posPlayLogo and both smoke particles
        // at PosPlaySmoke.
        yield return new WaitForSeconds(0.8f);
        ManagerParticleScript.PlayParticle("ParLogo", posPlayLogo, 1, 0);
        ManagerParticleScript.PlayParticle("SmokeLeft", PosPlaySmoke, 1, 0);
        ManagerParticleScript.PlayParticle("SmokeRight", PosPlaySmoke, 1, 0);
    }
    public override void OpenUI(Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        playPar = PlayParticle();
        StartCoroutine(playPar);

        FinishOpenUI();
    }
    public override void CloseUI(Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        FinishCloseUI();
    }
}
