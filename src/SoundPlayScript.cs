/*
 * Wraps one AudioSource as a reusable player, tagged with the id it was last set up for.
 */
using UnityEngine;

public class SoundPlayScript : MonoBehaviour
{
    public AudioSource audioSource;

    public string idSoundPlay;

    public void Init(string _id, AudioClip _clip, float _volume, bool _isLoop = false)
    {
        idSoundPlay = _id;
        audioSource = GetComponent<AudioSource>();

        audioSource.clip = _clip;

        audioSource.loop = _isLoop;

        audioSource.volume = _volume;

        // Init always leaves the source stopped, so PlaySound has to be called afterwards, as the
        // manager's play methods do.
        StopSound();
    }

    public void PlaySound()
    {
        audioSource.Play();
    }

    public void StopSound()
    {
        audioSource.Stop();
    }

    public void SetVolumeSoundPlay(float _volume)
    {
        audioSource.volume = _volume;
    }
}
