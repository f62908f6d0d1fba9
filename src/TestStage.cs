/*
 * Runs the stage demo at startup: it loads the stage, previews it and shows the dance shot, then
 * plays the audio source when that ends.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

public class TestStage : MonoBehaviour
{
    public LoadPlayStage loadPlay;
    public AudioSource audioSource;

    // Start is called before the first frame update
    void Start()
    {
        loadPlay.Init();
        loadPlay.PreviewStage(4f, IsFin);
    }

    public void IsFin()
    {
        loadPlay.ShowCharacterAction("Dance", 5f, FinishAction);
    }

    public void FinishAction()
    {
        audioSource.Play();
    }
}
