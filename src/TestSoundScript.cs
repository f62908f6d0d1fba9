/*
 * Keyboard test for SoundControlScript: P and L play "S1" and "S2", O stops "S1", A registers
 * listSound[0] under "H1", S plays "H1" with the flag true, and B calls InstantiateObjSound(5).
 * Each check is a separate if, so keys pressed in the same frame all act.
 */
using System.Collections.Generic;
using UnityEngine;

public class TestSoundScript : MonoBehaviour
{
    public List<AudioClip> listSound;
    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            PlaySoundEffect();
        }

        if (Input.GetKeyDown(KeyCode.O))
        {
            StopSound();
        }

        if (Input.GetKeyDown(KeyCode.L))
        {
            PlaySoundEffect2();
        }

        if (Input.GetKeyDown(KeyCode.A))
        {
            SoundControlScript.AddIdAndAudioSound("H1", listSound[0]);
        }

        if (Input.GetKeyDown(KeyCode.S))
        {
            SoundControlScript.PlaySound("H1", true);
        }

        if (Input.GetKeyDown(KeyCode.B))
        {
            SoundControlScript.InstantiateObjSound(5);
        }
    }

    public void PlaySoundEffect()
    {
        SoundControlScript.PlaySound("S1", false);
    }

    public void PlaySoundEffect2()
    {
        SoundControlScript.PlaySound("S2", false);
    }

    public void StopSound()
    {
        SoundControlScript.StopSound("S1");
    }
}
