/*
 * Drives the play screen around one session. StartGame hides the loading line, shows the stage and
 * gameplay UI, plays the camera animation and starts DelayStartGame, which waits 3 seconds,
 * unblocks pausing, then counts delayRelease down on TimeDelay before calling
 * testScript.StartSong. Pause and resume go through testScript, but DelayUnpause only hides the
 * pause panel and plays the resume animation, so UnPause has to be called separately to restore
 * play. Difficulty buttons choose a chart from listTextAssetDotDat by index, and SetSpeedNote maps
 * the speed slider to a note speed and its label.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BtnStartGame : MonoBehaviour
{
    public GameObject pauseAll; 
    public GameObject loadBlackLine;
    public GameObject blockPause;
    public Text TimeDelay;
    public Text speedNoteShow;
    public GameObject stageAll;
    public GameObject uiGamePlayAll;
    public GameObject testSelectMode; 
    public Camera camera;
    public TestScript testScript;
    public CheckScore checkScore;
    public Slider sliderSpeed;
    public Animator delayLoad;
    public Animator resume;
    public AudioClip audioClipDefault;
    public AudioSource photon; 
    public List<GameObject> listLanes;
    public List<GameObject> listButtons;
    public List<TextAsset> listTextAssetDotDat;
    public TextAsset dotDatDemo;
    /// <summary>
    /// Countdown in seconds; DelayStartGame decrements it and shows it rounded up.
    /// </summary>
    private float delayRelease = 3;
    /// <summary>
    /// Set by SetSpeedNote: slider 0 gives 20, rising by 10 per step to 60 at slider 4.
    /// </summary>
    private float speedNoteSet = 30;
    public void StartGame()
    {
        loadBlackLine.SetActive(false);
        stageAll.SetActive(true);
        uiGamePlayAll.SetActive(true);
        camera.GetComponent<Animator>().Play("Camera");
        StartCoroutine("DelayStartGame");
    }
    public void PauseGame()
    {
        pauseAll.SetActive(true);
        testScript.PauseSong();
    }
    public void DelayUnpause()
    {
        pauseAll.SetActive(false);
        resume.Play("UnpauseImage");
    }
    public void UnPause()
    {
        testScript.Unpause();
    }
    /// <summary>
    /// Modes use indices 0 to 3, so listTextAssetDotDat needs at least four charts; every mode
    /// shares audioClipDefault.
    /// </summary>
    public void BeginnerModeStart()
    {
        SetGameReadyDemo(audioClipDefault, listTextAssetDotDat[0]);
    }
    public void EasyModeStart()
    {
        SetGameReadyDemo(audioClipDefault, listTextAssetDotDat[1]);
    }
    public void NormalModeStart()
    {
        SetGameReadyDemo(audioClipDefault, listTextAssetDotDat[2]);
    }
    public void HardModeStart()
    {
        SetGameReadyDemo(audioClipDefault, listTextAssetDotDat[3]);
    }
    public void SetGameReadyDemo(AudioClip _music, TextAsset _dotdat)
    {
    }

    private void SetLane()
    {
        // Moves each of the six lanes to the world point under its button, 10 units in front of
        // the camera; listLanes and listButtons both need at least six entries.
        for (int i = 0; i < 6; i++)
        {
            listLanes[i].transform.position = camera.ScreenToWorldPoint(new Vector3(listButtons[i].transform.position.x, listButtons[i].transform.position.y, 10f));
        }
    }
    public void SetSpeedNote(float _speedNote)
    {
        // The speed comes from sliderSpeed.value, not from the argument, and the slider range is
        // forced to 0 to 4 before it is read.
        sliderSpeed.minValue = 0;
        sliderSpeed.maxValue = 4;

        // Exact comparisons fit a whole-number slider; a fractional value matches no branch and
        // leaves speedNoteSet unchanged.
        if (sliderSpeed.value == 0)
        {
            speedNoteSet = 20;
        }
        else if (sliderSpeed.value == 1)
        {
            speedNoteSet = 30;
        }
        else if (sliderSpeed.value == 2)
        {
            speedNoteSet = 40;
        }
        else if (sliderSpeed.value == 3)
        {
            speedNoteSet = 50;
        }
        else if (sliderSpeed.value == 4)
        {
            speedNoteSet = 60;
        }
        // The label is one-based: slider value 2 displays 3.
        float _speed = sliderSpeed.value + 1;
        speedNoteShow.text = _speed.ToString();
    }
    IEnumerator DelayStartGame()
    {
        // Scaled time, so a timeScale of 0 holds this wait.
        yield return new WaitForSeconds(3f);
        blockPause.SetActive(false);
        while (true)
        {
            // Each step subtracts the last frame's length while the loop yields about one short
            // wait per step, so the count follows elapsed time only approximately.
            delayRelease = delayRelease - 1 * Time.deltaTime;
            // CeilToInt shows 3 while more than 2 seconds remain, 2 above 1 second, and so on.
            TimeDelay.text = Mathf.CeilToInt(delayRelease).ToString();
            if (delayRelease <= 0)
            {
                testScript.StartSong();
                TimeDelay.gameObject.SetActive(false);
                // Stopping by name ends this coroutine at its next yield, so StartSong is called
                // once.
                StopCoroutine("DelayStartGame");
            }
            yield return new WaitForSeconds(0.015f);
        }
    }
}
