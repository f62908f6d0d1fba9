/*
 * Shows a pause overlay and pauses the song through the test script, ignoring repeat pause calls.
 * Unpausing hides the overlay, clears the pause flags, restores normal time scale and allows
 * pausing again.
 */
using UnityEngine;

public class PauseMVMode : MonoBehaviour
{
    public GameObject pauseAll;

    public MainGameplay mainGamePlayscript;

    public BaseShootBeats baseShootBeats;


    private bool isPauseMv = false;

    public void pauseMV()
    {
        if (isPauseMv)
            return;
        pauseAll.SetActive(true);

        mainGamePlayscript.testScript.PauseSong();


        isPauseMv = true;
    }

    public void UnpauseMV()
    {
        pauseAll.SetActive(false);

        baseShootBeats.IsPause = false;

        mainGamePlayscript.testScript.isUnPause = false;
        mainGamePlayscript.testScript.isPause = false;





        Time.timeScale = 1f;
        isPauseMv = false;
    }
}
