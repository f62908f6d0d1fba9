/*
 * Runs the load sequence between song selection and gameplay. It reads song, level, team, mode and
 * greeting choices from client data, shows a preview image, and once the page has opened walks the
 * numbered steps of CheckLoadFlow. Each step starts one asynchronous load whose completion handler
 * calls CheckLoadFlow again: player data, song audio, note pattern, dub voices, stage, timelines,
 * character models or animations. Steps that do not apply to the mode are skipped at once. A
 * loading bar counts files against a total derived from the same mode flags, and the final steps
 * play the 3D preview, prepare gameplay and open the gameplay page.
 */
using UnityEngine;
using static OrderPages;
using PubObject;
using DataStruct;
using System.Collections.Generic;
using static DataAPI;
using Bank;

public class PagePreviewStage : PageBase {
    UIPagePreviewStage uiPagePreviewStage;

    #region Backgroud
    [Header("TestDataPreviewStage")]
    public Texture2D Texture2DTest;
    public int modeGame;
    public string modeDance;
    public string stageName;
    public GameObject BgPreviwe;
    #endregion

    #region Data
    public AudioClip audioMusic;
    public PubObject.Animations.TranslationConfig translate = (PubObject.Animations.TranslationConfig)1f;
    public UnityEngine.Timeline.TimelineAsset timelineDefault;
    public DataSongPlay dataSongPlay;
    DataSongLevel dataSongLevel;
    #endregion

    #region Data UnityEngine
    public Animator animFade;
    #endregion

    #region Data DataDub
    public List<DataItemStagePlay> listsDataStagePlay;
    public DataStagePlay dataStageSelect;
    public List<DataItemDub> listsDataDub;
    public DataDub dataDubSelect;
    List<DataDub> listDubUseSoundControl;
    int countLoadDub;
    /// <summary>
    /// Total files expected by the loading bar, set by SetMaxFileLoad once player data has arrived.
    /// </summary>
    int maxFileLoad;
    /// <summary>
    /// Files started so far. UpdateBarload raises it before each load, and a retried pattern load
    /// lowers it first so the count does not run ahead.
    /// </summary>
    public int currentFileLoad;
    public DataPlayer dataPlayer;
    #endregion

    #region Data LoadAssetBundles
    [Header("LoadAssetBundles")]
    public BaseStageArea stagePrefabs;
    public List<EmoteCharacter> characterPrefabs;
    public PrepareStageAsset stageAsset;
    public UnityEngine.Timeline.TimelineAsset timelineMusic;
    public BaseStageFlow stageFlow;
    /// <summary>
    /// True only when a center greeting id is set and the extra greeting was selected. It adds the
    /// greeting timeline and voice loads and makes the preview play the greeting voice.
    /// </summary>
    public bool isUseSpeciaSayHi;
    string nameAnimationSong;
    bool is3DModel;
    /// <summary>
    /// Set when the level index is 4; in this mode the note pattern and dub steps are skipped.
    /// </summary>
    bool isMVmode;

    DataCenterGreeting dataCenterGreeting;
    bool isSelectExtraGreeting;

    /// <summary>
    /// Index into listsCardPlayer of the model being loaded; models load one at a time.
    /// </summary>
    int countLoadNodelCharacter;
    DataStruct.DataCardModel dataCardModel;
    DataPlayerTeam dataPlayerTeam;
    public List<DataPlayerMemberCard> listsCardPlayer;

    /// <summary>
    /// Current step of CheckLoadFlow, raised by one on every call. OpenFinish sets it to 0 before
    /// the first call.
    /// </summary>
    int indexLoadFlow;
    DataMemberCard cardLoad;
    DataPlayerMemberCard cardStar;
    #endregion

    #region BaseMethod
    public override void Init() {
        base.Init();

        dataSongPlay = Bank.ClientData.GetData<DataSongPlay>(
                            "songPlay",
                            new DataSongPlay(),
                            true
                            );
        dataSongLevel = Bank.ClientData.GetData<DataSongLevel>(
                            "songLevel",
                            new DataSongLevel(),
                            true
                            );
        // Level index 4 selects the mode without note pattern or dub loads, and SetMaxFileLoad
        // counts files differently for it.
        if (dataSongLevel.indexLevel == 4) {
            isMVmode = true;
        }
        nameAnimationSong = dataSongPlay.dataSong.nameAnimation;

        dataPlayerTeam = Bank.ClientData.GetData<DataPlayerTeam>(
                new DataPlayerTeam(),
                true
        );

        listsCardPlayer = dataPlayerTeam.listPlayerMemberCard;

        modeDance = Bank.ClientData.GetData<string>(
            "mode",
            "",
            true
        );

        is3DModel = Bank.ClientData.GetData<bool>("is3D", false, true);
        isSelectExtraGreeting = Bank.ClientData.GetData<bool>("isSelectExtraGreeting", false, true);
        dataCenterGreeting = Bank.ClientData.GetData<DataCenterGreeting>(
                            "centerGreeting",
                            new DataCenterGreeting(),
                            true
                            );

        isUseSpeciaSayHi = !string.IsNullOrEmpty( dataCenterGreeting.idCenterGreeting ) && isSelectExtraGreeting;

        SoundControlScript.StopSoundMusic();

        uiPagePreviewStage = uiBase.GetComponent<UIPagePreviewStage>();

        string loadNameImage = Bank.ClientData.GetData<string>(
            "loadNameImage",
            "",
            true
        );

        // Only the dance, mv and challenge modes request a cover image. Any other mode keeps
        // whatever Texture2DTest already holds.
        if (modeDance == "dance" || modeDance == "mv") {
            ConnectTexture2D.LoadTexture2D(
                "imageCoverAlbum",
                loadNameImage,
                HandleLoadTex,
                HandleTexture2DFail
            );
        }
        else if (modeDance == "challenge") {//challenge
            ConnectTexture2D.LoadTexture2D(
                "thumbnailChallenge",
                loadNameImage,
                HandleLoadTex,
                HandleTexture2DFail
            );
        }

        // The UI is filled now with the current Texture2DTest so the page opens without waiting;
        // HandleLoadTex fills it again when the image arrives.
        uiPagePreviewStage.Init(Texture2DTest, dataSongLevel.indexLevel, modeDance , dataSongPlay.dataSong.nameSong.Get);

        OpenPage();
    }

    /// <summary>
    /// The sequence starts only after the page open finishes. Both counters are reset, so each run
    /// begins at step 1 with a zero bar count.
    /// </summary>
    protected override void OpenFinish() {
        base.OpenFinish();

        currentFileLoad = 0;
        indexLoadFlow = 0;
        CheckLoadFlow();
    }


    void HandleLoadTex(Texture2D tex2D) {
        Texture2DTest = tex2D;
        uiPagePreviewStage.Init(Texture2DTest, dataSongLevel.indexLevel, modeDance , dataSongPlay.dataSong.nameSong.Get);
    }

    void HandleTexture2DFail(string _error) {
        Debug.Log(_error);
    }

    #endregion

    #region MethodLoadAsset

    /// <summary>
    /// Each call advances one step. It either starts that step's load, whose handler calls back
    /// here, or sets isDir to skip the step and recurse at once. Steps: 1 player data, 2 song
    /// audio, 3 note pattern, 4 dub voices, 5 stage, 6 timelines, 7 character models, 8 song
    /// animations, 9 stage and character setup, 10 preview, 11 gameplay setup, 12 gameplay page.
    /// Steps 5 to 9 and 11 run only in 3D. In 2D, step 10 resumes after a 3.5 second timer, and
    /// step 11 falls through to 12.
    /// </summary>
    void CheckLoadFlow() {

        //LoadData Player
        //Load Song Module
        //Check Mode (dance , challenge)

        indexLoadFlow++;

        bool isDir = false;

        switch (indexLoadFlow) {
            case 1:
                LoadDataPlayer();
                break;
            case 2:
                LoadAssetSong();
                break;
            case 3:
                if (isMVmode) {
                    isDir = true;
                }
                else {
                    LoadJsonAsset();
                }
                break;

            case 4:
                // Dub voices are skipped in the level 4 mode and when the player has no dub id.
                if (isMVmode || string.IsNullOrEmpty(dataPlayer.idDub)) {
                    isDir = true;
                }
                else {
                    LoadDataDub();
                }
                break;
            case 5:
                if (!is3DModel) {
                    isDir = true;
                }
                else {
                    LoadDataStagePlay();
                }
                break;
            case 6:
                if (!is3DModel) {
                    isDir = true;
                }
                else {
                    LoadAssetTimeLine();
                }
                break;
            case 7:
                if (!is3DModel) {
                    isDir = true;
                }
                else {
                    CheckLoadModelCharacter();
                }
                break;
            case 8:
                if (!is3DModel) {
                    isDir = true;
                }
                else {
                    LoadAnimationSong();
                }
                break;
            case 9:
                if (!is3DModel) {
                    isDir = true;
                }
                else {
                    PrepareStageFlow();
                }
                break;
            // Runs in every mode: the loading bar closes here, and the preview decides how the
            // chain resumes.
            case 10:
                AssetLoading.CloseLoading();
                CheckPreviewStage();
                break;
            case 11:
                if (!is3DModel) {
                    isDir = true;
                }
                else { PrepareStartGameplay(); }
                break;
            case 12:
                MoveToPageGamePlay();
                break;
        }
        // A skipped step recurses immediately, so several skips in a row all happen within one
        // call.
        if (isDir) { CheckLoadFlow(); }
    }

    /// <summary>
    /// Wraps every asset bundle load. It counts the file on the bar first, reports progress to the
    /// loading screen and routes failures to HandleAssetFail, while the completion handler
    /// continues the chain.
    /// </summary>
    void CountAssetLoad<T>(string _nameFile, string _path, string _nameBundle, string _nameAsset, int _version, System.Action<T> _handleComplete) {
        UpdateBarload(_nameFile);
        Bank.ConnectAssetBundles.LoadAssetBundle<T>(
            _path,
            _nameBundle,
            _nameAsset,
            _version,
            AssetLoading.HandleLoading,
            _handleComplete,
            HandleAssetFail<T>);
    }

    void UpdateBarload(string _nameFile) {
        currentFileLoad++;
        AssetLoading.SetNameFileLoading(_nameFile);
        AssetLoading.SetAmountFile(currentFileLoad, maxFileLoad);
    }

    /// <summary>
    /// The total follows the files the chosen path counts. Example: 3D with a dub and 5 team cards
    /// gives 10 + 5 = 15, made of the song, the pattern, five dub clips, the stage, the music
    /// timeline, the animation and one model per card. With the special greeting's timeline and
    /// voice it becomes 17. The level 4 mode starts from 4 plus the card count, and 2D uses 7.
    /// </summary>
    void SetMaxFileLoad() {
        if (isMVmode) {
            maxFileLoad = 4 + listsCardPlayer.Count;
            if (isUseSpeciaSayHi) { maxFileLoad += 2; }
        }
        else if (is3DModel) {
            if (!string.IsNullOrEmpty(dataPlayer.idDub)) {
                maxFileLoad = 10 + listsCardPlayer.Count;
            }
            else {
                maxFileLoad = 5 + listsCardPlayer.Count;
            }
            if (isUseSpeciaSayHi) { maxFileLoad += 2; }
        }
        else {
            maxFileLoad = 7;
        }
    }

    void LoadDataPlayer() {
        AssetLoading.LoadingDefault("Load data player...");

        ConnectAPI.RequestAPIPlayer<PlayerDataPlayer>(
                "test_players/API_Player_Data_Player",
                "p1",
                HandleLoadDataPlayer,
                HandleFail<PlayerDataPlayer>
                );
    }

    void HandleLoadDataPlayer(PlayerDataPlayer _data) {
        dataPlayer = _data.data;
        // The total depends on the player's dub id, so it can only be set once player data is
        // here.
        SetMaxFileLoad();
        CheckLoadFlow();
    }

    void LoadAssetSong() {
        CountAssetLoad<AudioClip>(
            dataSongPlay.dataSong.nameSong.Get + " song",
            "assetAudioSong",
            dataSongPlay.dataSong.loadNameAssetAudio,
            dataSongPlay.dataSong.loadNameAssetAudio,
            dataSongPlay.dataSong.versionAsset,
            HandleLoadAssetSong);
    }

    void HandleLoadAssetSong(AudioClip _audio) {
        audioMusic = _audio;
        SoundControlScript.AddIdAndAudioSound(dataSongPlay.dataSong.idSong, _audio);
        CheckLoadFlow();
    }

    void LoadJsonAsset() {

        // The pattern is counted on the bar by hand because it comes through the JSON loader
        // rather than CountAssetLoad. Failures go to HandleFail, which can call this method again.
        UpdateBarload("pattern_level");

        ConnectJsonAsset.LoadTextAsset<PatternNote>(
            "jsonSongLevel",
            dataSongLevel.loadNameJson,
            HandleLoadJsonAsset,
            HandleFail
            );
    }

    void HandleLoadJsonAsset(PatternNote _data) {
        _data.ReadAmountNote();
        Bank.ClientData.SetData<PatternNote>(
            "patternNote", _data, true
            );

        CheckLoadFlow();
    }

    void LoadDataDub() {

        ConnectAPI.RequestAPI<DataListItemDub>(
                "test_items/API_DataList_Item_Dub",
                HandleDatalistDub,
                HandleFail<DataListItemDub>
                );
    }

    /// <summary>
    /// The first entry whose dub id matches the player's is chosen. With no match, dataDubSelect
    /// keeps whatever value it held before.
    /// </summary>
    void HandleDatalistDub(DataListItemDub _data) {

        listsDataDub = _data.listData;

        foreach (var item in listsDataDub) {
            if (item.dataDub.idDub == dataPlayer.idDub) {
                dataDubSelect = item.dataDub;
                break;
            }
        }
        LoadAseetBundleDataDub();
    }

    /// <summary>
    /// The five dub clips load in a fixed chain: clear, combo, fail, start, wrong. Each is
    /// registered with the sound controller under that id before the next starts, and the last
    /// handler resumes the flow.
    /// </summary>
    void LoadAseetBundleDataDub() {
        CountAssetLoad<AudioClip>(
            "dub_clear",
            "assetAudioDub",
            dataDubSelect.loadNameAssetAudioClear,
            dataDubSelect.loadNameAssetAudioClear,
            dataDubSelect.versionAssetClear,
            HandleLoadClear);
    }

    void HandleLoadClear(AudioClip _audio) {
        SoundControlScript.AddIdAndAudioSound("clear", _audio);

        CountAssetLoad<AudioClip>(
            "dub_combo",
            "assetAudioDub",
            dataDubSelect.loadNameAssetAudioCombo,
            dataDubSelect.loadNameAssetAudioCombo,
            dataDubSelect.versionAssetCombo,
            HandleLoadCombo);

    }

    void HandleLoadCombo(AudioClip _audio) {
        SoundControlScript.AddIdAndAudioSound("combo", _audio);
        CountAssetLoad<AudioClip>(
            "dub_fail",
            "assetAudioDub",
            dataDubSelect.loadNameAssetAudioFail,
            dataDubSelect.loadNameAssetAudioFail,
            dataDubSelect.versionAssetFail,
            HandleLoadFail);
    }

    void HandleLoadFail(AudioClip _audio) {
        SoundControlScript.AddIdAndAudioSound("fail", _audio);
        CountAssetLoad<AudioClip>(
            "dub_start",
            "assetAudioDub",
            dataDubSelect.loadNameAssetAudioStart,
            dataDubSelect.loadNameAssetAudioStart,
            dataDubSelect.versionAssetStart,
            HandleLoadStart);
    }

    void HandleLoadStart(AudioClip _audio) {
        SoundControlScript.AddIdAndAudioSound("start", _audio);
        CountAssetLoad<AudioClip>(
            "dub_wrong",
            "assetAudioDub",
            dataDubSelect.loadNameAssetAudioWrong,
            dataDubSelect.loadNameAssetAudioWrong,
            dataDubSelect.versionAssetWrong,
            HandleLoadWrong);
    }

    void HandleLoadWrong(AudioClip _audio) {
        SoundControlScript.AddIdAndAudioSound("wrong", _audio);
        CheckLoadFlow();
    }

    void LoadDataStagePlay() {
        ConnectAPI.RequestAPI<DataListItemStagePlay>(
                "test_items/API_DataList_Item_StagePlay",
                HandleDataListStagePlay,
                HandleFail<DataListItemStagePlay>
                );
    }

    /// <summary>
    /// Same first-match rule as the dub list, here matched against the player's stage id.
    /// </summary>
    void HandleDataListStagePlay(DataListItemStagePlay _data) {
        listsDataStagePlay = _data.listData;

        foreach (var item in listsDataStagePlay) {
            if (item.dataStagePlay.idStagePlay == dataPlayer.idStagePlay) {
                dataStageSelect = item.dataStagePlay;
                break;
            }
        }
        LoadAssetStagePlay();

    }

    void LoadAssetStagePlay() {
        CountAssetLoad<GameObject>(
            "stage_" + dataStageSelect.nameStage.Get,
            "assetModelStage",
            dataStageSelect.loadNameAssetModel,
            dataStageSelect.loadNameAssetModel,
            dataStageSelect.versionAssetModel,
            HandleLoadAssetStagePlay);
    }

    void HandleLoadAssetStagePlay(GameObject _objStage) {
        // Only the BaseStageArea component of the bundle object is kept, as the stage prefab for
        // PrepareStage.
        stagePrefabs = _objStage.GetComponent<BaseStageArea>();
        CheckLoadFlow();
    }

    /// <summary>
    /// With the special greeting, the greeting timeline and then its voice load before the music
    /// timeline. Otherwise timelineDefault becomes the say-hi timeline directly. Both paths end in
    /// HandleLoadAssetTimeLineMusic, which resumes the flow.
    /// </summary>
    void LoadAssetTimeLine() {
        if (isUseSpeciaSayHi) {
            CountAssetLoad<UnityEngine.Timeline.TimelineAsset>(
                "timeline_greeting",
                "assetTimeline",
                dataCenterGreeting.loadNameAssetTimeline,
                dataCenterGreeting.loadNameAssetTimeline,
                dataCenterGreeting.versionAssetTimeline,
                HandleLoadAssetTimeLine);
        }
        else {
            HandleLoadAssetTimeLine(timelineDefault);
        }
    }

    void HandleLoadAssetTimeLine(UnityEngine.Timeline.TimelineAsset _timeline) {
        // The say-hi timeline's duration later sets the fade timing in CheckPreviewStage.
        stageAsset.sayHi = _timeline;
        if (isUseSpeciaSayHi) {
            LoadVoiceTimelineGreeting();
        }
        else {
            LoadAssetTimeLineMusic();
        }
    }

    void LoadVoiceTimelineGreeting() {
        CountAssetLoad<AudioClip>(
            "voice_timeline",
            "assetAudioVoice",
            dataCenterGreeting.loadNameAssetAudio,
            dataCenterGreeting.loadNameAssetAudio,
            dataCenterGreeting.versionAssetAudio,
            HandleLoadAssetVoiceTimeline);
    }

    void HandleLoadAssetVoiceTimeline(AudioClip _audio) {
        SoundControlScript.AddIdAndAudioSound("centerGreeting", _audio);
        LoadAssetTimeLineMusic();
    }

    void LoadAssetTimeLineMusic() {
        CountAssetLoad<UnityEngine.Timeline.TimelineAsset>(
            "timeline_" + dataSongPlay.dataSong.nameSong.Get,
            "assetTimeline",
            dataSongPlay.dataSong.loadNameAssetTimeline,
            dataSongPlay.dataSong.loadNameAssetTimeline,
            dataSongPlay.dataSong.versionAssetTimeline,
            HandleLoadAssetTimeLineMusic);
    }

    void HandleLoadAssetTimeLineMusic(UnityEngine.Timeline.TimelineAsset _timeline) {
        timelineMusic = _timeline;
        this.CheckLoadFlow();
    }

    void CheckLoadModelCharacter() {
        // The counter restarts at the first card. With an empty team, the model data request and
        // all model loads are skipped.
        countLoadNodelCharacter = 0;
        if (listsCardPlayer.Count > 0) { LoadDataModel(); }
        else { CheckLoadFlow(); }

    }

    void LoadDataModel() {

        // The reply to this request supplies the bundle path and version used for every card
        // model, while each card supplies its own asset name.
        DataAPI.DR_DataCardModel dataReq = new DataAPI.DR_DataCardModel();
        dataReq.nameAssetBundle = "asset_mc";

        ConnectAPI.RequestAPIParam<DataAPI.DataCardModel, DataAPI.DR_DataCardModel>(
            "test_card_models/API_Data_CardModel",
            dataReq,
            HandleDataCardModel,
            HandleFail<DataAPI.DataCardModel>
        );
    }

    void HandleDataCardModel(DataAPI.DataCardModel _data) {
        dataCardModel = _data.data;
        LoadModelCharacter();
    }

    void LoadModelCharacter() {
        cardLoad = listsCardPlayer[countLoadNodelCharacter].dataMemberCard;

        CountAssetLoad<GameObject>(
            "model_" + cardLoad.GetNameCard,
            "assetModelCharacter",
            dataCardModel.loadNameAssetModel,
            cardLoad.nameAssetModel,
            dataCardModel.versionAsset,
            HandleLoadModelComplete);
    }

    /// <summary>
    /// Configures each loaded model. Random.Range(1, 4) on ints gives 1 to 3, so the say-hi state
    /// is Say_Hi01, Say_Hi02 or Say_Hi03. Rarity and star come from the card at the same index.
    /// Then the next card loads, or the flow resumes once every card is done.
    /// </summary>
    void HandleLoadModelComplete(GameObject _objModel) {
        EmoteCharacter cha = _objModel.GetComponent<EmoteCharacter>();
        int randomHi = Random.Range(1, 4);

        cha.idleState = "Idle02";
        cha.hiStateName = "Say_Hi0" + randomHi;
        cha.unlockHiStateName = dataCenterGreeting.nameAnimate;
        cha.PlayMouth(Character.Animate.MouthAnimateKey.No_Talk,1);
        cha.SetRarityModel(cardLoad.GetIndexRarity, 1.1f);
        cardStar = listsCardPlayer[countLoadNodelCharacter];
        cha.SetStarModel(cardStar.star, 1.1f);
        characterPrefabs.Add(cha);

        countLoadNodelCharacter++;
        if (countLoadNodelCharacter >= listsCardPlayer.Count) {
            CheckLoadFlow();
        }
        else { LoadModelCharacter(); }
    }

    void LoadAnimationSong() {

        CountAssetLoad<AnimationClip[]>(
            "animation_" + dataSongPlay.dataSong.nameSong.Get,
            "assetAnimation",
            dataSongPlay.dataSong.loadNameAssetAnimation,
            dataSongPlay.dataSong.loadNameAssetAnimation,
            dataSongPlay.dataSong.versionAssetAnimation,
            HandleLoadAnimationSongComplete);
    }

    /// <summary>
    /// Every clip replaces the same-named clip in each loaded character's override controller.
    /// </summary>
    void HandleLoadAnimationSongComplete(AnimationClip[] _anim) {
        for (int i = 0; i < characterPrefabs.Count; i++) {
            AnimatorOverrideController a = characterPrefabs[i].GetComponent<Animator>().runtimeAnimatorController as AnimatorOverrideController;
            foreach (AnimationClip clip in _anim)
                a[clip.name] = clip;
        }
        CheckLoadFlow();
    }

    #endregion

    #region MethodPreviewStage
    /// <summary>
    /// Stage and character setup are started, and the flow moves on without waiting, since both
    /// callbacks are empty.
    /// </summary>
    void PrepareStageFlow() {// Do Flow
        PrepareStage();
        PrepareCharacter();
        CheckLoadFlow();
    }

    public void PrepareStage() {
        stageFlow.StagePrefab = stagePrefabs;
        stageFlow.PrepareAsset = stageAsset;
        stageFlow.PrepareStage(HandlePrepareStage);
    }

    public void PrepareCharacter() {

        // Only as many models as team cards are passed on; for example, 6 loaded models and 5
        // cards gives 5. The list is cleared afterwards.
        EmoteCharacter[] characters = new EmoteCharacter[System.Math.Min(characterPrefabs.Count, listsCardPlayer.Count)];
        for (int i = 0; i < characters.Length; i++) {
            characters[i] = characterPrefabs[i];
        }
        characterPrefabs.Clear();

        stageFlow.CharacterPrefabs = characters;
        stageFlow.PrepareCharacter(HandlePrepareCharacter);
    }

    void HandlePrepareStage() {
    }

    void HandlePrepareCharacter() {
    }

    /// <summary>
    /// In 3D the preview callback plays the greeting voice when it is used and delays the clap by
    /// 0.2 seconds in that case. It starts the say-hi, whose end resumes the flow, and schedules
    /// the fade 1.5 seconds before the say-hi timeline ends, for example at 4.5 seconds for a 6
    /// second timeline. Without 3D the fade plays at once and the flow resumes after 3.5 seconds.
    /// </summary>
    public void CheckPreviewStage() {
        if (is3DModel) {
            stageFlow.DoPreviewStage(() => {
                float delayVoice = -1;
                if (isUseSpeciaSayHi) {
                    SoundControlScript.PlaySound("centerGreeting");
                    delayVoice = 0.2f;
                }

                BgPreviwe.SetActive(false);
                SayHi();
                float delayFadeOut = (float)stageAsset.sayHi.duration - 1.5f;
                Invoke("FadePrePareStartGamePlay", delayFadeOut);

                SoundControlScript.PlaySound("clapresult", false, delayVoice);
            }, translate);
        }
        else {
            FadePrePareStartGamePlay();
            Invoke("CheckLoadFlow", 3.5f);
        }
    }

    void FadePrePareStartGamePlay() {
        animFade.Play("FadePrepareStart");
    }

    public void FadeOpenGamePlay() {
        animFade.Play("FadeOpenGamePlay");
    }

    public void SayHi() {
        stageFlow.DoSayHi(isUseSpeciaSayHi, HandleSayHi, translate);
    }

    /// <summary>
    /// The end of the say-hi moves the flow on to the gameplay setup step.
    /// </summary>
    void HandleSayHi() {
        CheckLoadFlow();
    }

    void MoveToPageGamePlay() {
        ClosePage(EPage.PageGamePlay);
    }

    /// <summary>
    /// A pattern that fails to load is offered again, as a bundle is; giving up leaves the page
    /// as a lost connection does.
    /// </summary>
    void HandleFail(string _error) {
        Debug.Log(_error);
        WarningMessage.CallMessage<PatternNote>("Connection fail\n" + _error, (_data, _isReconnect, _path) => {
            // Retrying lowers currentFileLoad first, because LoadJsonAsset counts the file again.
            if (_isReconnect) { currentFileLoad--; LoadJsonAsset(); }
            else { AssetLoading.CloseLoading(); LostConnect(); }
        }, _error);
    }

    /// <summary>
    /// Gameplay is prepared with the song's music timeline, and its callback moves the flow to the
    /// gameplay page step.
    /// </summary>
    void PrepareStartGameplay() {
        stageFlow.PrepareStartGameplay(timelineMusic, () => {
            CheckLoadFlow();
        });
    }

    public void SetStandCharacter() {
        for (int i = 0; i < stageFlow.currentCharacters.Length; i++) {
            stageFlow.currentCharacters[i].PlayAnim("stand_" + nameAnimationSong);
        }
    }

    public void StartGameplay() {
        stageFlow.StartGameplay(nameAnimationSong);
    }

    public void StopTimeline() {
        // Without 3D the stage setup steps are skipped, so nothing is passed to stageFlow here.
        if (!is3DModel) { return; }
        stageFlow.StopTimeline();
    }

    #endregion
}
