/*
 * Plays one looping background clip through the AudioSource on the same object, and keeps that
 * object alive across scene loads.
 */
using UnityEngine;

public class AudioBackGround : MonoBehaviour
{
    public AudioSource audioSourceBg;

    private string idSoundBg;

    private void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    public void Init(string _id, AudioClip _Clip, float _volume)
    {
        // A repeated id leaves the current track playing. StopSound clears the id so that the same
        // id can start the track again.
        if (idSoundBg == _id)
            return;

        idSoundBg = _id;

        audioSourceBg = GetComponent<AudioSource>();

        audioSourceBg.clip = _Clip;

        audioSourceBg.volume = _volume;

        audioSourceBg.loop = true;

        audioSourceBg.Play();
    }

    public void StopSound()
    {
        idSoundBg = "";

        audioSourceBg.Stop();
    }
}
