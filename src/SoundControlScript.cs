/*
 * Central sound manager. Static wrappers forward each call to the first SoundControlScript found
 * in the scene, which is looked up lazily and cached. Effects and voices play on pooled
 * SoundPlayScript players: a player whose source is not playing gets reused, and otherwise a new
 * child GameObject is created and appended. Clips are looked up by id in a dictionary built on
 * first use from two parallel serialized lists. Volumes are reloaded from MemoryData on most play
 * calls. Background music goes through an AudioBackGround component, which is created when none
 * exists.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundControlScript : MonoBehaviour
{
    /// <summary>
    /// Cached by getInstane and shared by every static wrapper.
    /// </summary>
    protected static SoundControlScript soundControl;

    /// <summary>
    /// Holds every player created by CheckSpawnAudio and by the pre-warm in _Instantiate. This
    /// class only adds entries and deactivates them.
    /// </summary>
    public List<SoundPlayScript> listSoundChecks;

    public AudioBackGround audioBackGround;

    /// <summary>
    /// Parallel to listsAudioClips: entry i of each list forms one dictionary pair. The lists need
    /// matching lengths, and the ids must be unique.
    /// </summary>
    public List<string> listsIdSound;

    public List<AudioClip> listsAudioClips;

    /// <summary>
    /// Stays null until GetDicSound first builds it.
    /// </summary>
    private Dictionary<string, AudioClip> dicSound;

    private bool isMuteSound;

    /// <summary>
    /// Each starts at 0.5 and is replaced by the MemoryData value loaded before use.
    /// </summary>
    protected float volumeEffect = 0.5f;
    protected float volumeMusic = 0.5f;
    protected float volumVoice = 0.5f;

    private string idBgMusic = "";

    protected static SoundControlScript getInstane
    {
        get
        {
            // FindObjectOfType runs only while the cache is null, for example on first use or
            // after the cached object has been destroyed.
            if (soundControl == null)
            {
                soundControl = FindObjectOfType<SoundControlScript>();
                return soundControl;
            }

            return soundControl;
        }
    }

    protected Dictionary<string, AudioClip> GetDicSound
    {
        get
        {
            if (dicSound == null)
            {
                dicSound = new Dictionary<string, AudioClip>();

                // Pairs entries by index. A duplicate id makes Dictionary.Add throw, and a clip
                // list shorter than the id list throws an out-of-range error.
                for (int i = 0; i < listsIdSound.Count; i++)
                {
                    dicSound.Add(listsIdSound[i], listsAudioClips[i]);
                }
            }
            return dicSound;

        }
        set
        {
            dicSound = value;
        }
    }

    /// <summary>
    /// These setters change only the cached field. The play methods reload the saved value before
    /// they use it.
    /// </summary>
    public static float SetVolumeEffect
    {
        set
        {
            getInstane.volumeEffect = value;
        }
    }

    public static float SetVolumeMusic
    {
        set
        {
            getInstane.volumeMusic = value;
        }
    }

    public static float SetVolumeVoice
    {
        set
        {
            getInstane.volumVoice = value;
        }
    }

    public static void PlaySound(string _id, AudioClip _clip, bool _isLoop)
    {
        getInstane._PlaySound(_id, _clip, _isLoop);
    }

    public static void PlayVoice(string _id, AudioClip _clip, bool _isLoop)
    {
        getInstane._PlayVoice(_id, _clip, _isLoop);
    }

    public static void PlayVoice(string _id, bool _isLoop = false)
    {
        getInstane._PlayVoice(_id, _isLoop);
    }

    public static void PlaySound(string _id, bool _isLoop = false, float _volume = -1)
    {
        getInstane._PlaySound(_id, _isLoop, _volume);
    }

    public static void PlaySoundMusic(string _id, AudioClip _clip)
    {
        getInstane._PlaySoundMusic(_id, _clip);
    }

    public static void PlaySoundMusic(string _id)
    {
        getInstane._PlaySoundMusic(_id);
    }

    public static void AddIdAndAudioSound(string _id, AudioClip _clip)
    {
        getInstane._AddIdAndAudioInList(_id, _clip);
    }

    public static void ClearListCheck()
    {
        getInstane._ClearListCheck();
    }

    public static void InstantiateObjSound(int _count)
    {
        // The 30-player check runs once, before the loop, and _Instantiate separately stops at 40.
        // With 28 players and _count 5, all five calls add a player, reaching 33.
        if (getInstane._CheckListFull())
            return;
        for (int i = 0; i < _count; i++)
        {
            getInstane._Instantiate();
        }
    }

    public static AudioClip GetAudioClip(string _idSong)
    {
        return getInstane._GetAudioClip(_idSong);
    }

    public static void StopSound(string _id)
    {
        getInstane._StopPlaySound(_id);
    }

    public static void StopSoundMusic()
    {
        getInstane._StopPlaySoundMusic();
    }

    public static void SetVolumeSound(string _id)
    {
        getInstane._SetVolumeSound(_id);
    }

    public static void SetVolumeSoundMusicbg()
    {
        getInstane._SetVolumeSoundMusic();
    }

    public void _ClearListCheck()
    {
        for (int i = 0; i < listSoundChecks.Count; i++)
        {
            // Only idle players are hidden. Playing ones stay active, and every entry stays in the
            // list for reuse.
            if (!listSoundChecks[i].audioSource.isPlaying)
            {
                listSoundChecks[i].gameObject.SetActive(false);
            }
        }
    }

    public void _PlaySound(string _id, AudioClip _clip, bool _isLoop)
    {
        // The saved effect volume is reloaded on each call. A value of zero or less skips
        // playback.
        volumeEffect = MemoryData.LoadDataFloat("soundEffect", volumeEffect);
        if (volumeEffect <= 0)
            return;
        // A new id adds _clip to the dictionary only, not to the serialized lists. An id that
        // already exists keeps its first clip and ignores _clip.
        if (!GetDicSound.ContainsKey(_id))
        {
            GetDicSound.Add(_id, _clip);
        }

        SoundPlayScript soundPlayScript = CheckSpawnAudio(_id, GetDicSound[_id], volumeEffect, _isLoop);
        soundPlayScript.PlaySound();
    }

    public void _PlaySound(string _id, bool _isLoop, float _volume)
    {
        // -1 means the saved volume is read. Any other value replaces volumeEffect itself, so
        // later _SetVolumeSound calls also use it.
        if (_volume == -1f)
            volumeEffect = MemoryData.LoadDataFloat("soundEffect", volumeEffect);
        else
            volumeEffect = _volume;
        // Unknown ids are ignored here. The clip overload registers them instead.
        if (volumeEffect <= 0 || !GetDicSound.ContainsKey(_id))
            return;
        SoundPlayScript soundPlayScript = CheckSpawnAudio(_id, GetDicSound[_id], volumeEffect, _isLoop);
        soundPlayScript.PlaySound();
    }

    public void _PlayVoice(string _id, AudioClip _clip, bool _isLoop)
    {
        // Same flow as the effect overload, but using the saved "voice" volume.
        volumVoice = MemoryData.LoadDataFloat("voice", volumVoice);
        if (volumVoice <= 0)
            return;
        if (!GetDicSound.ContainsKey(_id))
        {
            GetDicSound.Add(_id, _clip);
        }

        SoundPlayScript soundPlayScript = CheckSpawnAudio(_id, GetDicSound[_id], volumVoice, _isLoop);
        soundPlayScript.PlaySound();
    }

    public void _PlayVoice(string _id, bool _isLoop)
    {
        volumVoice = MemoryData.LoadDataFloat("voice", volumVoice);
        if (volumVoice <= 0 || !GetDicSound.ContainsKey(_id))
            return;

        SoundPlayScript soundPlayScript = CheckSpawnAudio(_id, GetDicSound[_id], volumVoice, _isLoop);
        soundPlayScript.PlaySound();
    }

    public bool _CheckListFull()
    {
        bool falgFull = false;
        // The limit of 30 applies only to InstantiateObjSound. CheckSpawnAudio can grow the list
        // past it.
        if (listSoundChecks.Count >= 30)
        {
            falgFull = true;
            return falgFull;
        }
        return falgFull;
    }

    public void _PlaySoundMusic(string _id, AudioClip _clip)
    {
    }

    public void _PlaySoundMusic(string _id)
    {
        // Searched on every call. A new AudioBackGround is built only when none is found, and its
        // Awake keeps it across scene loads.
        audioBackGround = FindObjectOfType<AudioBackGround>();

        if (audioBackGround == null)
        {
            GameObject newObj = new GameObject();
            newObj.name = "AudioBgNa";
            // The AudioSource must exist before AudioBackGround is added, because its Init fetches
            // the source with GetComponent.
            newObj.AddComponent<AudioSource>();
            audioBackGround = newObj.AddComponent<AudioBackGround>();
        }

        volumeMusic = MemoryData.LoadDataFloat("soundMusic", volumeMusic);

        // An unregistered id makes the indexer throw. An id that is already playing is left as it
        // is by Init.
        audioBackGround.Init(_id, GetDicSound[_id], volumeMusic);
    }

    public void _AddIdAndAudioInList(string _id, AudioClip _clip)
    {

        if (!GetDicSound.ContainsKey(_id))
        {
            GetDicSound.Add(_id, _clip);
            // Unlike the play methods, this keeps the serialized lists in step with the
            // dictionary.
            listsIdSound.Add(_id);
            listsAudioClips.Add(_clip);
        }
    }

    public AudioClip _GetAudioClip(string _id)
    {
        if (GetDicSound.ContainsKey(_id))
            return GetDicSound[_id];
        return null;
    }

    public void _Instantiate()
    {
        if (listSoundChecks.Count >= 40)
            return;
        // Needs at least one clip in listsAudioClips. The new player is silent and inactive, and
        // is tagged with the id "ObjPool".
        SoundPlayScript checkObj = InstantiateObjSound("ObjPool", listsAudioClips[0], false);
        checkObj.StopSound();
    }

    public void _StopPlaySound(string _id)
    {
        // Stops every playing entry that has this id, not just the first one.
        foreach (SoundPlayScript itemPlay in listSoundChecks)
        {
            if (itemPlay.idSoundPlay == _id)
            {
                if (itemPlay.audioSource.isPlaying)
                {
                    itemPlay.StopSound();
                }
            }
        }
    }

    public void _StopPlaySoundMusic()
    {
        audioBackGround = FindObjectOfType<AudioBackGround>();

        if (audioBackGround != null)
        {
            audioBackGround.StopSound();
        }
    }

    public void _SetVolumeSound(string _id)
    {
        foreach (SoundPlayScript itemPlay in listSoundChecks)
        {
            if (itemPlay.idSoundPlay == _id)
            {
                // Applies the cached effect volume to the first player with this id only, then
                // stops searching.
                itemPlay.SetVolumeSoundPlay(volumeEffect);
                break;
            }
        }
    }

    public void _SetVolumeSoundMusic()
    {
        audioBackGround = FindObjectOfType<AudioBackGround>();
        // Reloads the saved music volume and writes it straight to the background source.
        volumeMusic = MemoryData.LoadDataFloat("soundMusic", volumeMusic);
        if (audioBackGround != null)
        {
            audioBackGround.audioSourceBg.volume = volumeMusic;
        }
    }

    private SoundPlayScript CheckSpawnAudio(string _id, AudioClip _clip, float _volume, bool _isLoop)
    {
        // The first player whose source is not playing is reinitialised and reactivated. A new
        // player is created only when the list is empty or every source is playing.
        bool flagSpanAudio = true;
        if (listSoundChecks.Count > 0)
        {
            for (int i = 0; i < listSoundChecks.Count; i++)
            {
                if (!listSoundChecks[i].audioSource.isPlaying)
                {
                    flagSpanAudio = false;
                    listSoundChecks[i].Init(_id, _clip, _volume, _isLoop);
                    listSoundChecks[i].gameObject.SetActive(true);
                    return listSoundChecks[i];
                }
            }
        }

        if (flagSpanAudio)
        {
            GameObject newEmpty = new GameObject();
            newEmpty.AddComponent<AudioSource>();
            SoundPlayScript soundPlayScript = newEmpty.AddComponent<SoundPlayScript>();
            listSoundChecks.Add(soundPlayScript);
            // Named after the id it first played. A reused player keeps that name.
            soundPlayScript.name = "CloneSound ID : " + _id;
            soundPlayScript.transform.SetParent(this.transform);
            soundPlayScript.Init(_id, _clip, _volume, _isLoop);
            soundPlayScript.gameObject.SetActive(true);
            return soundPlayScript;
        }

        return null;
    }

    private SoundPlayScript InstantiateObjSound(string _id, AudioClip _clip, bool _isLoop)
    {
        GameObject newEmpty = new GameObject();
        newEmpty.AddComponent<AudioSource>();
        SoundPlayScript soundPlayScript = newEmpty.AddComponent<SoundPlayScript>();
        listSoundChecks.Add(soundPlayScript);
        soundPlayScript.name = "CloneSound ID : Pool";
        soundPlayScript.transform.SetParent(this.transform);
        // A volume of 0 and an inactive object leave an idle player that CheckSpawnAudio picks up,
        // since its source is not playing.
        soundPlayScript.Init(_id, _clip, 0, _isLoop);
        soundPlayScript.gameObject.SetActive(false);
        return soundPlayScript;
    }
}
