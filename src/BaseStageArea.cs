/*
 * Runs one stage area: it binds timeline tracks to this area's cameras, places the performing
 * characters on stand transforms, and plays preview, greeting and music timelines through the
 * TimelineWorker on the same object. SetCharacters must run before PrepareHi, PlaySayHi,
 * PrepareGameplay or PlayMusic, which use the characters array without a null check. Each Play
 * call starts whatever asset the preceding Prepare call loaded. Every playback keeps its
 * completion callback in bufferOnDone, which OnDonePlay runs when the director stops, so only the
 * latest callback is kept. AreaEvent hooks report each phase to listeners set in the Inspector.
 */
using System;
using System.Collections.Generic;
using Cine;
using Cinemachine;
using PubObject.Events;
using StageTimeline;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Playables;
using UnityEngine.Timeline;

[RequireComponent(typeof(TimelineWorker))]
public class BaseStageArea : MonoBehaviour, IStageArea, IControlLifecycle, ITimelineWorkerListener
{
	[Serializable]
	public class StageEvent : UnityEvent<BaseStageArea>
	{
	}

	[Serializable]
	public class CharactersEvent : UnityEvent<EmoteCharacter[]>
	{
	}

	[Serializable]
	public struct AreaEvent
	{
		[Header("Stage")]
		public StageEvent OnStageCreated;

		public StageEvent OnPreviewStage;

		[Header("Character")]
		public CharactersEvent OnCharacterSet;

		public CharactersEvent OnPrepareSayHi;

		public CharactersEvent OnSayHi;

		[Header("Gameplay")]
		public UnityEvent OnPrepareMusic;

		public UnityEvent OnPlayMusic;
	}

	[Serializable]
	public struct CustomObject
	{
		public string key;

		public Transform target;
	}

	[Header("Timeline")]
	[SerializeField]
	public TimelineWorker _timelineWorker;

	[SerializeField]
	private Animator _stageCamera;

	[SerializeField]
	private PrepareStageAsset _stageAsset;

	[Header("Stand")]
	[Tooltip("Contain object that name hi-...")]
	public Transform[] hiPoints;

	[Tooltip("Contain object that name dance-...")]
	public Transform[] dancePoints;

	[Header("Tracking")]
	public CinemachineVirtualCamera[] virtualCamera;

	[SerializeField]
	public CustomObject[] customTrack;

	public AreaEvent events;

	public float characterSize = 1f;

	[Header("Editor Only")]
	[SerializeField]
	private bool showGizmo = true;

	[SerializeField]
	private float gizmoSize = 6f;

	/// <summary>
	/// Shared by all playback calls. PrepareHi and PrepareGameplay reset it to null, and PlaySayHi
	/// or PlayMusic then store the real callback.
	/// </summary>
	private Action bufferOnDone;

	private static readonly string HI_SEARCH_FORMAT = "hi-";

	private static readonly string DANCE_SEARCH_FORMAT = "dance-";

	private EmoteCharacter[] characters;

	public TimelineWorker tWorker
	{
		get
		{
			return _timelineWorker;
		}
		set
		{
			_timelineWorker = value;
		}
	}

	public Animator StageCamera
	{
		get
		{
			return _stageCamera;
		}
		set
		{
			_stageCamera = value;
		}
	}

	public PrepareStageAsset StageAsset { get => _stageAsset; set => _stageAsset = value; }

	private void Start()
	{
		events.OnStageCreated.Invoke(this);
	}

	public void SetTimelineAssetForPlay(TimelineAsset asset, Action onDone = null)
	{
		bufferOnDone = onDone;
		tWorker.playableAsset = asset;
		UnityEngine.Debug.Log("this.tWorker.playableAsset >>> " + this.tWorker.playableAsset);
		// Removing before adding keeps a single OnDonePlay subscription across repeated calls, and
		// removing a handler that is not attached does nothing.
		tWorker.Director.stopped -= OnDonePlay;
		tWorker.Director.stopped += OnDonePlay;
	}

	/// <summary>
	/// Resolves each timeline binding, and the first match wins. Tracks typed as this class bind to
	/// this area. CinemachineBrain tracks bind to StageCamera's brain and then map their shots onto
	/// virtualCamera through CineUtil. Cine animator tracks go to CineUtil, and a stream named
	/// main_camera binds to the StageCamera animator. Any other binding is left as it is.
	/// </summary>
	public void OnApplyBindingRead(PlayableDirector director, PlayableBinding binding)
	{
		Type outputTargetType = binding.outputTargetType;
		if (outputTargetType == typeof(BaseStageArea))
		{
			director.SetGenericBinding(binding.sourceObject, this);
			return;
		}
		if (outputTargetType == typeof(CinemachineBrain))
		{
			director.SetGenericBinding(binding.sourceObject, StageCamera.GetComponent<CinemachineBrain>());
			CineUtil.ApplyCameraToShot(binding, CineUtil.GetIndexByDisplayName, virtualCamera);
		}
		else if (CineUtil.IsCineAnimator(binding))
		{
			CineUtil.ApplyCineAnimator(director, binding, virtualCamera);
		}
		else if (binding.streamName.Equals("main_camera"))
		{
			director.SetGenericBinding(binding.sourceObject, StageCamera);
		}
	}

	public void PlayPreviewStage(float speed, Action onDone)
	{
		if (StageAsset.preview != null)
		{
			SetTimelineAssetForPlay(StageAsset.preview, onDone);
			tWorker.Director.Play();
			events.OnPreviewStage.Invoke(this);
		}
		else
		{
			events.OnPreviewStage.Invoke(this);
			// Cleared so that a callback stored by an earlier playback cannot fire on a later
			// stop; this path calls onDone directly instead.
			bufferOnDone = null;
			if (onDone != null)
			{
				onDone();
			}
		}
	}

	public void PlaySayHi(bool useSpecial, Action onDone)
	{
		bufferOnDone = onDone;
		tWorker.Director.Play();
		for (int i = 0; i < characters.Length; i++)
		{
			characters[i].gameObject.SetActive(value: true);
			// Only the first character gets the special greeting, and only when useSpecial is
			// true.
			characters[i].SayHi(useSpecial && i == 0);
		}
		events.OnSayHi.Invoke(characters);
	}

	public void PrepareHi()
	{
		SetTimelineAssetForPlay(StageAsset.sayHi);
		MoveCharacterToStand(hiPoints);
		events.OnPrepareSayHi.Invoke(characters);
	}

	public void PrepareGameplay(TimelineAsset musicAsset)
	{
		SetTimelineAssetForPlay(musicAsset);
		MoveCharacterToStand(dancePoints);
		events.OnPrepareMusic.Invoke();
	}

	/// <summary>
	/// Unsubscribes itself and clears the asset, so each stop runs the callback once. The next
	/// playback must go through SetTimelineAssetForPlay to subscribe again.
	/// </summary>
	private void OnDonePlay(PlayableDirector dire)
	{
		UnityEngine.Debug.Log("OnDonePlay >>> " + dire.playableAsset?.name);
		dire.playableAsset = null;
		dire.stopped -= OnDonePlay;
		if (bufferOnDone != null)
		{
			bufferOnDone();
		}
	}

	public void SetCharacters(params EmoteCharacter[] characters)
	{
		// The previous set is destroyed before the count check, so it is gone even if this throws.
		// For example, 4 hi stands with 5 characters throws.
		ClearStands();
		if (hiPoints.Length < characters.Length)
		{
			throw new Exception("Stand on " + base.gameObject.name + " is lower than set character (" + hiPoints.Length + " : " + characters.Length + ")");
		}
		this.characters = characters;
		foreach (EmoteCharacter emoteCharacter in characters)
		{
			emoteCharacter.gameObject.SetActive(value: false);
		}
		events.OnCharacterSet.Invoke(characters);
	}

	/// <summary>
	/// Rotation is copied while the character is unparented and is kept through SetParent, so its
	/// local rotation ends up as identity. Scale and zero position are set afterwards, so
	/// characterSize is relative to the stand's own scale.
	/// </summary>
	private void MoveCharacterToStand(Transform[] stands)
	{
		for (int i = 0; i < characters.Length; i++)
		{
			characters[i].transform.SetParent(null);
			characters[i].transform.rotation = stands[i].rotation;
			characters[i].transform.SetParent(stands[i]);
			characters[i].transform.localScale = Vector3.one * characterSize;
			characters[i].transform.localPosition = Vector3.zero;
		}
	}

	public void ClearStands()
	{
		if (characters != null && characters.Length != 0)
		{
			for (int i = 0; i < characters.Length; i++)
			{
				UnityEngine.Object.Destroy(characters[i].gameObject);
			}
		}
	}

	public void BeforeDestroy()
	{
	}

	public void OnReady()
	{
	}

	public void PlayMusic(string musicName, Action onDone = null)
	{
		bufferOnDone = onDone;
		tWorker.Director.Play();
		UnityEngine.Debug.Log(tWorker);
		foreach (EmoteCharacter emoteCharacter in characters)
		{
			emoteCharacter.Dance(musicName);
		}
		events.OnPlayMusic.Invoke();
	}

	public void StopTimeline()
	{
		UnityEngine.Debug.Log("stop this.tWorker.playableAsset >>> " + this.tWorker.playableAsset);
		UnityEngine.Debug.Log("StopTimeline >>> " + tWorker.playableAsset?.name);
		tWorker.playableAsset = null;
		tWorker.Director.Stop();
	}

	/// <summary>
	/// Uses the first priority entry whose stand index has a character, even if that character
	/// returns no part. For example, with 2 characters and priorities at stands 3 then 1, stand 1
	/// is used. The fallback entry is used when that gives null and any character exists; the
	/// result is null when characters were never set.
	/// </summary>
	public Transform GetTrackPartOf(CharacterTrack[] priorityTrack, CharacterTrack fallback)
	{
		if (characters == null)
		{
			return null;
		}
		Transform part = null;
		for (int i = 0; i < priorityTrack.Length; i++)
		{
			CharacterTrack characterTrack = priorityTrack[i];
			int standIndex = characterTrack.standIndex;
			if (standIndex < characters.Length)
			{
				part = characters[standIndex].GetComponent<CharacterPartProvider>().GetPart(characterTrack.focusPart);
				break;
			}
		}
		if (part == null && characters.Length != 0)
		{
			part = characters[fallback.standIndex].GetComponent<CharacterPartProvider>().GetPart(fallback.focusPart);
		}
		return part;
	}

	/// <summary>
	/// Out-of-range indices are skipped, so the result can be shorter than asked: [0, 5] with 3
	/// cameras gives one camera.
	/// </summary>
	public CinemachineVirtualCamera[] GetVirtualCamera(params int[] index)
	{
		List<CinemachineVirtualCamera> list = new List<CinemachineVirtualCamera>();
		for (int i = 0; i < index.Length; i++)
		{
			int cameraIndex = index[i];
			if (cameraIndex < virtualCamera.Length)
			{
				list.Add(virtualCamera[cameraIndex]);
			}
		}
		return list.ToArray();
	}

	public Transform GetCustomTrackObject(string key)
	{
		if (customTrack == null)
		{
			return null;
		}
		int foundIndex = Array.FindIndex(customTrack, (CustomObject p) => p.key.Equals(key));
		if (foundIndex != -1)
		{
			return customTrack[foundIndex].target;
		}
		return null;
	}

	private void OnDrawGizmos()
	{
		if (showGizmo)
		{
			Color color = Gizmos.color;
			Action<Transform[], Color, Color, Action<Vector3>> action = delegate(Transform[] trans, Color startCol, Color endCol, Action<Vector3> drawer)
			{
				for (int i = 0; i < trans.Length; i++)
				{
					if (!(trans[i] == null) && trans[i].gameObject.activeInHierarchy)
					{
						Color color2 = startCol;
						// Alpha drops by 0.15 per index down to a floor of 0.2: index 2 gets 0.7,
						// and index 6 and later get 0.2.
						color2.a = Math.Max(0.2f, 1f - (float)i * 0.15f);
						Gizmos.color = color2;
						Vector3 center = trans[i].position;
						center.y += gizmoSize / 2f;
						drawer(center);
						Gizmos.color = Color.yellow;
						Vector3 direction = trans[i].forward * gizmoSize * 1.5f;
						Gizmos.DrawLine(center, center + direction);
					}
				}
			};
			action(hiPoints, Color.red, Color.green, delegate(Vector3 center)
			{
				Gizmos.DrawCube(center, Vector3.one * gizmoSize);
			});
			action(dancePoints, Color.blue, Color.yellow, delegate(Vector3 center)
			{
				Gizmos.DrawSphere(center, gizmoSize);
			});
			Gizmos.color = color;
		}
	}

	private void Reset()
	{
		tWorker = GetComponent<TimelineWorker>();
		// Camera.main must exist when Reset runs, or this line throws.
		StageCamera = Camera.main.GetComponent<Animator>();
		FindHiStand();
		FindDanceStand();
		FindVirtualCamera();
	}

	[ContextMenu("Find Virtual camera")]
	private void FindVirtualCamera()
	{
		virtualCamera = base.transform.GetComponentsInChildren<CinemachineVirtualCamera>();
		// Sorting by name makes camera indices follow the names rather than the hierarchy order.
		Array.Sort(virtualCamera, (CinemachineVirtualCamera a, CinemachineVirtualCamera b) => a.name.CompareTo(b.name));
	}

	[ContextMenu("Find Hi stand")]
	private void FindHiStand()
	{
		List<Transform> container = new List<Transform>();
		SearchForMatchTransform(base.transform, HI_SEARCH_FORMAT, ref container);
		hiPoints = container.ToArray();
	}

	[ContextMenu("Find Dance stand")]
	private void FindDanceStand()
	{
		List<Transform> container = new List<Transform>();
		SearchForMatchTransform(base.transform, DANCE_SEARCH_FORMAT, ref container);
		dancePoints = container.ToArray();
	}

	[ContextMenu("Rename Virtual Cameras")]
	private void RenameCamera()
	{
		for (int i = 0; i < virtualCamera.Length; i++)
		{
			CinemachineVirtualCamera cinemachineVirtualCamera = virtualCamera[i];
			if (cinemachineVirtualCamera != null)
			{
				// Numbering starts at 1, so virtualCamera[0] gets number 1.
				cinemachineVirtualCamera.name = string.Format(CineUtil.CINE_NAME_FORMAT, i + 1);
			}
		}
	}

	/// <summary>
	/// Searches depth-first over all descendants. A match is added before its children, and
	/// children are searched whether or not their parent matched.
	/// </summary>
	private void SearchForMatchTransform(Transform parent, string format, ref List<Transform> container)
	{
		foreach (Transform item in parent)
		{
			if (item.name.StartsWith(format))
			{
				container.Add(item);
			}
			if (item.childCount > 0)
			{
				SearchForMatchTransform(item, format, ref container);
			}
		}
	}
}
