/*
 * Drives a character's Animator: state playback with an optional completion callback, mouth
 * animation through animator parameters, scale, material brightness and renderer visibility. It
 * also plays rank particle effects on the body transform supplied by the sibling
 * CharacterPartProvider. PlayAnim with a callback runs a coroutine that plays the state, waits one
 * frame, reads the state's length, waits that long and then calls back. Only the latest such
 * coroutine is tracked, and BreakCallback or Idle stop it. Mouth keys can revert to No_Talk after
 * a delay through Invoke, which each mouth call cancels first.
 */
using Character.Animate;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Timeline;
using StageTimeline;

/// <summary>
/// SetRarityModel and SetStarModel fetch the CharacterPartProvider with GetComponent, so the
/// attribute keeps one attached.
/// </summary>
[RequireComponent(typeof(CharacterPartProvider))]
public class EmoteCharacter : UnityEngine.MonoBehaviour, IEmoCharacter
{
    /// <summary>Names of the animator's states.</summary>
    public enum ENameAnimation { Idle, Idle02, Look }

    /// <summary>
    /// Brightness from 0.001 (near black) to 1 (white), applied to materials by SetLightRatio.
    /// </summary>
    [UnityEngine.SerializeField]
    [UnityEngine.Range(0.001f, 1f)]
    private float lightRatio = 1f;

    /// <summary>
    /// Uniform local scale for the animator's transform; 0.3 gives (0.3, 0.3, 0.3).
    /// </summary>
    [UnityEngine.SerializeField]
    [UnityEngine.Range(0.001f, 1f)]
    private float characterSize = 0.3f;

    [UnityEngine.HeaderAttribute("Performance test")]
    [UnityEngine.SerializeField]
    private bool disableRenderer;

    [UnityEngine.SerializeField]
    private UnityEngine.SkinnedMeshRenderer[] mRenderers;

    [UnityEngine.HeaderAttribute("Character")]
    [UnityEngine.SerializeField]
    private UnityEngine.Animator animator;

    /// <summary>
    /// When false, Start leaves the animator's scale as authored.
    /// </summary>
    public bool applySizeOnStart = true;

    [UnityEngine.HeaderAttribute("Anim State Name")]
    public string idleState = "Look";
    public string hiStateName = "Look";
    public string unlockHiStateName = "Look";

    /// <summary>
    /// Handle of the callback coroutine. It is cleared when the coroutine finishes on its own, but
    /// not when BreakCallback stops it.
    /// </summary>
    private UnityEngine.Coroutine currentCoroutine;

    /// <summary>
    /// Mirrors the last value sent to the "mouth_index" animator parameter.
    /// </summary>
    [UnityEngine.SerializeField]
    [ReadonlyField]
    private MouthAnimateKey _currentMouthKey;

    // Public Access
    public bool DisableRenderer
    {
        get
        {
            return this.disableRenderer;
        }
        // At runtime the setter applies visibility at once; in the editor OnValidate does it.
        set
        {
            this.disableRenderer = value;
            if (UnityEngine.Application.isPlaying)
            {
                this.ApplyRenderActive();
            }
        }
    }

    public float LightRatio
    {
        get { return this.lightRatio; }
        // The setter stores the ratio and immediately recolors every collected renderer's
        // materials.
        set
        {
            this.lightRatio = value;
            this.SetLightRatio(value);
        }
    }

    public float CharacterSize
    {
        get { return this.characterSize; }
        set
        {
            this.characterSize = value;
            if (this.animator != null)
            {
                this.animator.transform.localScale = UnityEngine.Vector3.one * value;
            }
        }
    }

    public MouthAnimateKey CurrentMouthKey
    {
        get { return this._currentMouthKey; }
        set
        {
            this._currentMouthKey = value;
            // The enum value is cast to its integer for the animator parameter, so the animator
            // must be assigned before this is used.
            this.animator.SetInteger("mouth_index", (int)value);
        }
    }

    public float MouthSpeed
    {
        get
        {
            return this.animator.GetFloat("mouth_speed");
        }
        set
        {
            this.animator.SetFloat("mouth_speed", value);
        }
    }

    private void Start()
    {
        if (this.applySizeOnStart && this.animator != null)
        {
            this.animator.transform.localScale = UnityEngine.Vector3.one * characterSize;
        }
    }

    /// <summary>
    /// A special greeting goes through PlayAnim, so onDone is honored. The default greeting ignores
    /// onDone and cross-fades after a random delay.
    /// </summary>
    public void SayHi(bool special, Action onDone = null)
    {
        string hiState = special ? unlockHiStateName : hiStateName;
        if (special)
        {
            this.PlayAnim(hiState, onDone);
        }
        else
        {
            // Random.Range over floats gives a delay anywhere from 0 to 1 second.
            float deley = UnityEngine.Random.Range(0f, 1f);
            // Invoke looks the method up by its name string, so renaming PlaySayHiDefault silently
            // stops the greeting.
            this.Invoke("PlaySayHiDefault", deley);
        }
    }
    private void PlaySayHiDefault()
    {
        this.animator.CrossFade(hiStateName, 0.1f);
    }

    public void Dance(String songName, Action onDone = null)
    {
        this.PlayAnim(songName, onDone);
    }

    public void PlayMouth(MouthAnimateKey animateKey, float speed = 1)
    {
        this.CurrentMouthKey = animateKey;
        this.MouthSpeed = speed;
        // Cancels a pending revert from PlayMouthTime so the new key stays until it is changed.
        this.CancelInvoke("ReturnNoTalk");
    }

    public void PlayMouthTime(MouthAnimateKey animateKey, float speed = 1, float _timeEnd = 0)
    {
        this.CurrentMouthKey = animateKey;
        this.MouthSpeed = speed;
        this.CancelInvoke("ReturnNoTalk");
        // A _timeEnd of 0 keeps the key. A value of 2, for example, returns the mouth to No_Talk
        // after 2 seconds.
        if (_timeEnd != 0)
        {
            this.Invoke("ReturnNoTalk", _timeEnd);
        }

    }

    private void ReturnNoTalk()
    {
        this.CurrentMouthKey = MouthAnimateKey.No_Talk;
    }

    /// <summary>
    /// Stopping the coroutine means its callback never runs. currentCoroutine still holds the
    /// stopped handle afterwards.
    /// </summary>
    public void BreakCallback()
    {
        if (this.currentCoroutine == null) return;
        this.StopCoroutine(this.currentCoroutine);
    }

    /// <summary>
    /// With a callback, any earlier tracked callback is cancelled first. Without one, the state
    /// plays directly and a running callback coroutine is left alone.
    /// </summary>
    public void PlayAnim(string stateName, Action callback = null)
    {
        if (callback != null)
        {
            this.BreakCallback();
            this.currentCoroutine = base.StartCoroutine(this.CoroutinePlayAnim(stateName, callback));
        }
        else
        {
            this.animator.Play(stateName);
        }
    }

    public void PlayCrossFade(string stateName, float normalizedTransitionDuration)
    {
        // CrossFadeInFixedTime treats the duration as seconds, not as a fraction of the state's
        // length.
        this.animator.CrossFadeInFixedTime(stateName, normalizedTransitionDuration);
    }

    /// <summary>
    /// Indices below 2 do nothing. A _size of -1 means "use the current CharacterSize". A non-empty
    /// part map must contain a Body entry, or the lookup throws.
    /// </summary>
    public void SetRarityModel(int _indexRarity, float _size = -1)
    {
        if (_indexRarity < 2)
        {
            return;
        }
        CharacterPartProvider parCharacter = base.GetComponent<CharacterPartProvider>();
        if (parCharacter.BodyPaths.Count > 0)
        {
            float characterSize = _size;
            if (characterSize == -1)
            {
                characterSize = this.CharacterSize;
            }
            ManagerParticleScript.PlayParticle("ParSRModel", parCharacter.BodyPaths[FocusCharacterPart.Body].transform, characterSize, 0, false, true);
        }
    }

    /// <summary>
    /// Star counts 2 to 5 each pick their own effect; any other value plays nothing.
    /// </summary>
    public void SetStarModel(int _starCard, float _size = -1)
    {
        CharacterPartProvider parCharacter = base.GetComponent<CharacterPartProvider>();
        float characterSize = _size;
        if (characterSize == -1)
        {
            characterSize = this.CharacterSize;
        }
        switch (_starCard)
        {
            case 2:
                ManagerParticleScript.PlayParticle("ParSRModelV2", parCharacter.BodyPaths[FocusCharacterPart.Body].transform, characterSize, 0, false, true);
                break;
            case 3:
                ManagerParticleScript.PlayParticle("ParSRModelV3", parCharacter.BodyPaths[FocusCharacterPart.Body].transform, characterSize, 0, false, true);
                break;
            case 4:
                ManagerParticleScript.PlayParticle("ParSRModelV4", parCharacter.BodyPaths[FocusCharacterPart.Body].transform, characterSize, 0, false, true);
                break;
            case 5:
                ManagerParticleScript.PlayParticle("ParSRModelV5", parCharacter.BodyPaths[FocusCharacterPart.Body].transform, characterSize, 0, false, true);
                break;
        }
    }

    private IEnumerator CoroutinePlayAnim(string playStateName, Action callback)
    {
        this.animator.Play(playStateName);
        // Waiting until the end of the frame lets Play take effect, so the state info read next
        // belongs to the new state.
        yield return new WaitForEndOfFrame();
        AnimatorStateInfo current = this.animator.GetCurrentAnimatorStateInfo(0);
        // Real duration is length divided by the combined speed; a 4 s clip at speed 1 with
        // multiplier 2 waits 2 s.
        yield return new WaitForSeconds(current.length / (current.speed * current.speedMultiplier));
        this.currentCoroutine = null;
        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// Returns to the idle state and cancels any pending completion callback.
    /// </summary>
    public void Idle()
    {
        this.animator.Play(this.idleState);
        this.BreakCallback();
    }

    /// <summary>
    /// Prefers an Animator on this object and falls back to the first one found in children, then
    /// gathers the renderers.
    /// </summary>
    private void Reset()
    {
        this.animator = base.GetComponent<Animator>();
        if (this.animator == null)
        {
            this.animator = base.GetComponentInChildren<Animator>();
        }
        this.CollectRenderer();
    }

    public void SetLightRatio(float ratio)
    {
        if (mRenderers != null && mRenderers.Length > 0)
        {
            // Ratio 0.5 gives mid grey. The same grey is written to every material of every
            // collected renderer.
            UnityEngine.Color brightness = UnityEngine.Color.Lerp(UnityEngine.Color.black, UnityEngine.Color.white, ratio);

            System.Array.ForEach(mRenderers, (rd) =>
            {
                // Reading materials returns the renderer's own instances; the tinted array is
                // assigned back to the renderer.
                var ms = rd.materials;
                Array.ForEach(ms, (m) =>
                {
                    m.color = brightness;
                });
                rd.materials = ms;
            });
        }
    }

    [UnityEngine.ContextMenu("Collect renderer")]
    public void CollectRenderer()
    {
        this.mRenderers = base.GetComponentsInChildren<UnityEngine.SkinnedMeshRenderer>();
    }

    private void ApplyRenderActive()
    {
        // Null renderer entries are skipped, but the array itself must be non-null.
        for (int i = 0; i < mRenderers.Length; i++)
        {
            if (mRenderers[i] != null)
            {
                this.mRenderers[i].enabled = !this.disableRenderer;
            }
        }
    }

    /// <summary>
    /// In the editor, reapplies scale and renderer visibility whenever a serialized value changes.
    /// </summary>
    private void OnValidate()
    {
        if (this.animator != null)
        {
            this.animator.transform.localScale = UnityEngine.Vector3.one * this.characterSize;
        }
        if (this.mRenderers != null)
        {
            this.ApplyRenderActive();
        }
    }
}
