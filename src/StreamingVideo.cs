/*
 * Prepares a VideoPlayer at start and checks once a second until it is ready, then shows its
 * output on a RawImage; PlayVideo starts playback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.UI;

public class StreamingVideo : MonoBehaviour
{
    public RawImage rawImage;
    public VideoPlayer videoPlayer;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(PrepareVideo());
    }

    IEnumerator PrepareVideo()
    {
        videoPlayer.Prepare();
        WaitForSeconds _wait = new WaitForSeconds(1);

        while (!videoPlayer.isPrepared)
        {
            yield return _wait;
        }

        // The texture is assigned only after preparation, when the player has output to show.
        rawImage.texture = videoPlayer.texture;
    }

    public void PlayVideo()
    {
        videoPlayer.Play();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
