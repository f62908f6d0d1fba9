using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using System;
using System.Linq;
using BankEditor;

namespace Bank
{
    public class MainEdit : MonoBehaviour
    {
        [SerializeField]
        public GroupAmount groupAmount;
        [SerializeField]
        public BaseShootBeats baseShootBeats;
        [SerializeField]
        public AudioSource audioNoteAdd, audioMusic;
        [SerializeField]
        public Image picColor;
        [SerializeField]
        public InputField inputBpm, inputRateBeat;
        [SerializeField]
        public Button btnLoadAudioWav, btnLoadFile, btnDeleteSave, btnPlayTest, btnExportBase, btnExportFile, btnSuperExportFile, btnMerge;
        [SerializeField]
        public Slider sliderCompare;
        [SerializeField]
        public Text txtRateCompare;
        [SerializeField]
        public ScrollRect scrollFile;
        [SerializeField]
        public InputField inputName;
        [SerializeField]
        public Text txtTimeSong, txtStatus;
        [SerializeField]
        public Button btnResetNew, btnPlay, btnStopSave;

        [SerializeField]
        public ItemFile itemFile;
        [SerializeField]
        public Text txtPlay;

        string pathAudio;
        string pathFile;

        float timeClip = 0;
        bool isPlaySong = false;
        bool isPauseSong = false;

        float bpmSong = 0;
        int indexAdd = 0;
        bool isKeyDown = false, isDualKey = false, isHoldKey = false, isAddFirstHold = false;
        float countTimeHold;

        bool isPlayTest = false;

        //AMOUNT
        int noteHold = 0, noteTap = 0, noteSwiftLeft = 0, noteSwiftRight = 0, noteDual = 0;
        int rateCompare = 0, rateBeat = 1;
        string keyDefault;

        [HideInInspector]
        public string keyPatternNote;
        [HideInInspector]
        public PatternNote patternNote;
        [HideInInspector]
        public List<ItemFile> listItemFile;

        int indexBeat = 0;

        void Start()
        {
            Init();
        }

        void Init()
        {
            txtStatus.text = "";
            isPlaySong = false;
            bpmSong = 0;
            rateBeat = 1;
            inputRateBeat.text = rateBeat.ToString();
            patternNote = new PatternNote();
            listItemFile = new List<ItemFile>();

            UpdateUI();
            InitGroupAmount();
            AddEvent();
        }

        PatternNote.AmountNote amountNote = null;
        const string constTotal = "total";
        const string constTap = "tap";
        const string constHold = "hold";
        const string constSwift = "swift";
        const string constDual = "dual";
        const string constSwiftLeft = "swiftLeft";
        const string constSwiftRight = "swiftRight";
        const string constDualTap = "dualTap";
        const string constDualHold = "dualHold";
        const string constDualSwift = "dualSwift";
        const string constHoldFirst = "holdFirst";
        const string constHoldMid = "holdMid";
        const string constHoldLast = "holdLast";

        void InitGroupAmount(PatternNote.AmountNote _amountNote = null)
        {
            if (_amountNote == null)
            {
                amountNote = new PatternNote.AmountNote();
                _amountNote = amountNote;
            }

            int amountDefaultMin = 24;

            groupAmount.SetAmount(constTotal, _amountNote.total);
            groupAmount.SetAmount(constTap, _amountNote.tap);
            groupAmount.SetAmount(constHold, _amountNote.hold);
            groupAmount.SetAmount(constSwift, _amountNote.swift);
            groupAmount.SetAmount(constDual, _amountNote.dual);
            groupAmount.SetAmount(constSwiftLeft, _amountNote.swiftLeft, amountDefaultMin);
            groupAmount.SetAmount(constSwiftRight, _amountNote.swiftRight, amountDefaultMin);
            groupAmount.SetAmount(constDualTap, _amountNote.dualTap, amountDefaultMin);
            groupAmount.SetAmount(constDualHold, _amountNote.dualHold, amountDefaultMin);
            groupAmount.SetAmount(constDualSwift, _amountNote.dualSwift, amountDefaultMin);
            groupAmount.SetAmount(constHoldFirst, _amountNote.holdFirst, amountDefaultMin);
            groupAmount.SetAmount(constHoldMid, _amountNote.holdMid, amountDefaultMin);
            groupAmount.SetAmount(constHoldLast, _amountNote.holdLast, amountDefaultMin);
        }

        void UpdateUI()
        {
            if (audioMusic.clip == null)
            {
                btnResetNew.interactable = false;
                btnPlay.interactable = false;
                btnStopSave.interactable = false;
            }
            else
            {
                btnResetNew.interactable = true;
                btnPlay.interactable = true;
                btnStopSave.interactable = true;
            }

            if (!isPlaySong)
            {
                txtPlay.text = "PLAY\n(P)";
                inputBpm.interactable = true;
                btnResetNew.interactable = true;
                btnStopSave.interactable = false;
                btnLoadAudioWav.interactable = true;
                btnLoadFile.interactable = true;
                btnMerge.interactable = true;
            }
            else
            {
                btnLoadAudioWav.interactable = false;
                btnLoadFile.interactable = false;
                btnResetNew.interactable = false;
                inputBpm.interactable = false;
                btnStopSave.interactable = true;
                btnMerge.interactable = false;

                if (!isPauseSong)
                {
                    txtPlay.text = "PAUSE\n(P)";
                }
                else
                {
                    txtPlay.text = "PLAY\n(P)";
                }
            }


            if (!string.IsNullOrEmpty(keyPatternNote))
            {
                if (!isPlaySong)
                {
                    btnPlay.interactable = false;
                    btnPlayTest.interactable = true;
                    btnDeleteSave.interactable = true;
                    btnExportBase.interactable = true;
                    btnExportFile.interactable = true;
                    btnSuperExportFile.interactable = true;
                }
            }
            else
            {
                btnPlayTest.interactable = false;
                btnDeleteSave.interactable = false;
                btnExportBase.interactable = false;
                btnExportFile.interactable = false;
                btnSuperExportFile.interactable = false;
            }
        }

        void AddEvent()
        {
            btnLoadAudioWav.onClick.AddListener(HandleLoadAudioMP3);
            btnLoadFile.onClick.AddListener(HandleLoadFile);
            btnDeleteSave.onClick.AddListener(HandleDeleteSave);
            btnPlayTest.onClick.AddListener(HandlePlayTest);

            btnExportBase.onClick.AddListener(HandleExportFile);
            btnExportFile.onClick.AddListener(HandleExportNormalFile);
            btnSuperExportFile.onClick.AddListener(HandleSuperExportFile);

            btnMerge.onClick.AddListener(HandleMerge);
            sliderCompare.onValueChanged.AddListener(HandlesliderCompare);
            btnResetNew.onClick.AddListener(HandleResetNew);
            btnPlay.onClick.AddListener(HandlePlay);
            btnStopSave.onClick.AddListener(HandleStopSave);
        }

        void HandleLoadAudioMP3()
        {
#if UNITY_EDITOR
            pathAudio = UnityEditor.EditorUtility.OpenFilePanel("Open .wav file", UnityEngine.Application.dataPath, "mp3");
            LoadSong();
#endif
        }

        void LoadSong()
        {
            StartCoroutine(LoadSongCoroutine());
        }

        IEnumerator LoadSongCoroutine()
        {
            string path = string.Format("file://{0}", pathAudio);
            WWW www = new WWW(path);
            yield return www;

            audioMusic.clip = www.GetAudioClip();

            string[] listStrKey = www.url.Split('/');
            keyDefault = listStrKey[listStrKey.Length - 1];
            inputName.text = keyDefault;

            timeClip = audioMusic.clip.length;
            txtTimeSong.text = timeClip.ToString("F1");

            UpdateUI();
        }

        void HandleLoadFile()
        {
#if UNITY_EDITOR
            pathFile = UnityEditor.EditorUtility.OpenFilePanel("Open .txt file", UnityEngine.Application.dataPath + "/TxtNotes", "json");
            LoadFile();
#endif
        }

        void LoadFile()
        {
            StartCoroutine(LoadFileCoroutine());
        }

        IEnumerator LoadFileCoroutine()
        {
            string path = string.Format("file://{0}", pathFile);
            WWW www = new WWW(path);
            yield return www;

            string[] listStr = www.url.Split('/');
            string strName = listStr[listStr.Length - 1];

            print("_name " + strName);

            CreateItemFile(strName, JSON.Load<PatternNote>(www.text));
        }

        void HandleDeleteSave()
        {
            if (isPlaySong || isPlayTest)
            {
                return;
            }
            for (int i = 0; i < listItemFile.Count; i++)
            {
                if (listItemFile[i].strName == keyPatternNote)
                {
                    Destroy(listItemFile[i].gameObject);
                    listItemFile.RemoveAt(i);
                    HandleResetNew();
                    break;
                }
            }
        }

        void HandlePlayTest()
        {
            if (isPlaySong || isPlayTest)
            {
                return;
            }
            btnDeleteSave.interactable = false;
            btnPlayTest.interactable = false;
            btnExportFile.interactable = false;
            btnSuperExportFile.interactable = false;
            btnPlay.interactable = false;
            isPlayTest = true;
            countIndex = 0;

            HandlePlay();
        }

        void HandleExportFile()
        {
            string fileName = string.Concat(inputName.text.Split(Path.GetInvalidFileNameChars().Append(':').ToArray()));
            Directory.CreateDirectory(UnityEngine.Application.dataPath + "/TxtNotes");
            FileData.Create(UnityEngine.Application.dataPath + "/TxtNotes/" + fileName + ".json", JSON.Create(itemSelect.patternNote));
        }

        void HandleExportNormalFile()
        {
            isSwiftExport = false;
            PatternNote original = itemSelect.patternNote;
            itemSelect.patternNote = JSON.Load<PatternNote>(JSON.Create(original));
            GenerateExport();
            HandleExportFile();
            itemSelect.patternNote = original;
        }

        void HandleSuperExportFile()
        {
            isSwiftExport = true;
            PatternNote original = itemSelect.patternNote;
            itemSelect.patternNote = JSON.Load<PatternNote>(JSON.Create(original));
            GenerateExport();
            HandleExportFile();
            itemSelect.patternNote = original;
        }

        int laneHold = -1;
        bool isSwiftExport = false;

        void GenerateExport()
        {
            for (int i = 0; i < itemSelect.patternNote.listBeatNotes.Count; i++)
            {
                int random = 0;
                if (itemSelect.patternNote.listBeatNotes[i].listDataNote[0].typeNote == PatternNote.DataNote.ETypeNote.tap)
                {
                    random = 0;
                    if (isSwiftExport)
                    {
                        random = UnityEngine.Random.Range(0, 20);
                    }

                    if (random == 18)
                    {
                        itemSelect.patternNote.listBeatNotes[i].listDataNote[0].typeNote = PatternNote.DataNote.ETypeNote.flickLeft;
                        random = UnityEngine.Random.Range(0, 3);
                        itemSelect.patternNote.listBeatNotes[i].listDataNote[0].laneNote = random;
                    }
                    else if (random == 19)
                    {
                        itemSelect.patternNote.listBeatNotes[i].listDataNote[0].typeNote = PatternNote.DataNote.ETypeNote.flickRight;
                        random = UnityEngine.Random.Range(3, 6);
                        itemSelect.patternNote.listBeatNotes[i].listDataNote[0].laneNote = random;
                    }
                    else
                    {
                        random = UnityEngine.Random.Range(0, 6);
                        itemSelect.patternNote.listBeatNotes[i].listDataNote[0].laneNote = random;
                    }
                }
                else if (itemSelect.patternNote.listBeatNotes[i].listDataNote[0].typeNote == PatternNote.DataNote.ETypeNote.holdFirst)
                {
                    random = UnityEngine.Random.Range(0, 6);
                    laneHold = random;
                    itemSelect.patternNote.listBeatNotes[i].listDataNote[0].laneNote = laneHold;
                }
                else if (itemSelect.patternNote.listBeatNotes[i].listDataNote[0].typeNote == PatternNote.DataNote.ETypeNote.hold)
                {
                    itemSelect.patternNote.listBeatNotes[i].listDataNote[0].laneNote = laneHold;
                }
                else if (itemSelect.patternNote.listBeatNotes[i].listDataNote[0].typeNote == PatternNote.DataNote.ETypeNote.holdLast)
                {
                    itemSelect.patternNote.listBeatNotes[i].listDataNote[0].laneNote = laneHold;
                }


                if (itemSelect.patternNote.listBeatNotes[i].listDataNote[0].isDual)
                {
                    PatternNote.DataNote dataNote = new PatternNote.DataNote();
                    dataNote.typeNote = itemSelect.patternNote.listBeatNotes[i].listDataNote[0].typeNote;
                    dataNote.isDual = true;
                    int lane = 5 - itemSelect.patternNote.listBeatNotes[i].listDataNote[0].laneNote;
                    if (dataNote.typeNote == PatternNote.DataNote.ETypeNote.flickLeft)
                    {
                        dataNote.typeNote = PatternNote.DataNote.ETypeNote.flickRight;
                    }
                    else if (dataNote.typeNote == PatternNote.DataNote.ETypeNote.flickRight)
                    {
                        dataNote.typeNote = PatternNote.DataNote.ETypeNote.flickLeft;
                    }
                    dataNote.laneNote = lane;
                    if (itemSelect.patternNote.listBeatNotes[i].listDataNote.Count > 1)
                    {
                        itemSelect.patternNote.listBeatNotes[i].listDataNote.RemoveRange(1, itemSelect.patternNote.listBeatNotes[i].listDataNote.Count - 1);
                    }
                    itemSelect.patternNote.listBeatNotes[i].listDataNote.Add(dataNote);
                }
            }
        }

        void HandleMerge()
        {
            float _bpm = 0;
            int _rate = 0;

            List<int> listIndex = new List<int>();

            for (int i = 0; i < listItemFile.Count; i++)
            {
                _bpm = listItemFile[i].patternNote.bpmSong;
                _rate = listItemFile[i].patternNote.rateBeat;
                for (int j = 0; j < listItemFile[i].patternNote.listBeatNotes.Count; j++)
                {
                    if (!listIndex.Contains(listItemFile[i].patternNote.listBeatNotes[j].indexBeat))
                    {
                        listIndex.Add(listItemFile[i].patternNote.listBeatNotes[j].indexBeat);
                    }
                }
            }


            listIndex.Sort();
            PatternNote _patternCus = new PatternNote();
            _patternCus.bpmSong = _bpm;
            _patternCus.rateBeat = _rate;


            int countNote = 0;
            for (int i = 0; i < listIndex.Count; i++)
            {
                countNote = 0;
                for (int j = 0; j < listItemFile.Count; j++)
                {
                    int _index = listItemFile[j].GetIndexNote(listIndex[i]);
                    if (_index != -1)
                    {
                        countNote++;
                        if (countNote >= rateCompare)
                        {
                            _patternCus.listBeatNotes.Add(listItemFile[j].patternNote.listBeatNotes[_index]);
                            break;
                        }
                    }
                }
            }

            if (_patternCus.listBeatNotes.Count > 0)
            {
                CreateItemFile("Merge" + DateTime.Now.ToLongTimeString(), _patternCus);
                keyPatternNote = "";
                patternNote = new PatternNote();
            }
            else
            {
                inputName.text = "Merge Fail";
            }
        }

        void HandlesliderCompare(float _rate)
        {
            rateCompare = Mathf.CeilToInt(_rate * listItemFile.Count);
            txtRateCompare.text = rateCompare.ToString();
        }

        void HandleResetNew()
        {
            keyPatternNote = "";
            itemSelect = null;
            inputName.text = keyDefault;
            txtTimeSong.text = timeClip.ToString("F1");
            patternNote = new PatternNote();
            InitGroupAmount();
            txtStatus.text = "";
            UpdateUI();
        }

        void HandlePlay()
        {
            if (!isPlaySong)
            {
                bool isPassBPM = false;

                if (!string.IsNullOrEmpty(inputBpm.text))
                {
                    bpmSong = float.Parse(inputBpm.text);
                    if (bpmSong != 0)
                    {
                        isPassBPM = true;
                    }
                }

                if (!string.IsNullOrEmpty(inputRateBeat.text))
                {
                    rateBeat = int.Parse(inputRateBeat.text);
                    if (rateBeat <= 0)
                    {
                        rateBeat = 1;
                        inputRateBeat.text = rateBeat.ToString();
                    }
                }

                if (isPassBPM)
                {
                    InitGroupAmount();
                    indexAdd = -1;
                    indexBeat = 0;

                    if (isPlayTest)
                    {
                        audioMusic.volume = 0.5f;
                    }
                    else
                    {
                        audioMusic.volume = 1f;
                    }

                    baseShootBeats.SetSong(audioMusic, bpmSong, rateBeat);
                    btnResetNew.interactable = false;
                    inputBpm.interactable = false;
                    btnPlay.interactable = true;

                    StopCoroutine("CountdownStart");
                    StartCoroutine("CountdownStart");
                }
            }
            else
            {
                if (!isPauseSong)
                {
                    isPauseSong = true;
                    baseShootBeats.IsPause = true;
                }
                else
                {
                    isPauseSong = false;
                    baseShootBeats.IsPause = false;
                }
                UpdateUI();
            }
        }

        void HandleStopSave()
        {
            if (!isPlaySong)
            {
                return;
            }
            baseShootBeats.StopShootBeat();
            isPlaySong = false;
            UpdateUI();


            if (isPlayTest)
            {
                isPlayTest = false;
            }
            else
            {
                if (patternNote.listBeatNotes.Count > 0)
                {
                    patternNote.bpmSong = bpmSong;
                    patternNote.rateBeat = rateBeat;
                    CreateItemFile(DateTime.Now.ToLongTimeString(), patternNote);
                    keyPatternNote = "";
                    patternNote = new PatternNote();
                }
            }
        }

        void CreateItemFile(string _name, PatternNote _patternNote)
        {
            CheckLaneFail(_patternNote);
            bool isExisting = false;
            for (int i = 0; i < listItemFile.Count; i++)
            {
                if (listItemFile[i].strName == _name)
                {
                    listItemFile[i].Init(_name, _patternNote);
                    isExisting = true;
                    break;
                }
            }

            if (!isExisting)
            {
                ItemFile item = Instantiate(itemFile);
                item.transform.SetParent(scrollFile.content);
                item.transform.localScale = Vector3.one;
                item.Init(_name, _patternNote);
                item.actionClck = HandleSelectFile;
                listItemFile.Add(item);
                HandlesliderCompare(0);
            }
        }

        ItemFile itemSelect;
        void HandleSelectFile(ItemFile _item)
        {
            if (isPlaySong || isPlayTest)
            {
                return;
            }

            itemSelect = _item;
            keyPatternNote = itemSelect.strName;
            patternNote = itemSelect.patternNote;
            rateBeat = itemSelect.patternNote.rateBeat;
            bpmSong = itemSelect.patternNote.bpmSong;
            inputRateBeat.text = rateBeat.ToString();
            inputBpm.text = bpmSong.ToString();
            inputName.text = "TEST : " + keyPatternNote;

            txtStatus.text = itemSelect.GetLastIndex.ToString();
            amountNote = itemSelect.patternNote.GetAmountNote;
            InitGroupAmount(amountNote);
            UpdateUI();
        }

        void CheckLaneFail(PatternNote _patternNote)
        {
            bool isFail = false;
            int stateFail = 0;
            for (int i = 0; i < _patternNote.listBeatNotes.Count; i++)
            {
                if (_patternNote.listBeatNotes[i].listDataNote[0].typeNote == PatternNote.DataNote.ETypeNote.holdFirst)
                {
                    if (stateFail == 0)
                    {
                        stateFail = 1;
                    }
                    else
                    {
                        isFail = true;
                        break;
                    }
                }
                else if (_patternNote.listBeatNotes[i].listDataNote[0].typeNote == PatternNote.DataNote.ETypeNote.hold)
                {
                    if (stateFail != 1)
                    {
                        isFail = true;
                        break;
                    }
                }
                else if (_patternNote.listBeatNotes[i].listDataNote[0].typeNote == PatternNote.DataNote.ETypeNote.holdLast)
                {
                    if (stateFail == 1)
                    {
                        stateFail = 0;
                    }
                    else
                    {
                        isFail = true;
                        break;
                    }
                }

                if (isFail)
                {
                    break;
                }
            }
            Debug.Log("HOLD FAIL >>>>> " + isFail);
        }

        IEnumerator CountdownStart()
        {
            txtStatus.text = "3";
            yield return new WaitForSeconds(1);
            txtStatus.text = "2";
            yield return new WaitForSeconds(1);
            txtStatus.text = "1";
            isPlaySong = true;
            isPauseSong = false;
            UpdateUI();
            yield return new WaitForSeconds(1);
            txtStatus.text = "";
            baseShootBeats.StartBeatSong();
        }


        void PlaySong()
        {
            audioMusic.Play();
        }

        void Update()
        {
            UpdateTimeSong();
            CheckInputAddKey();
        }

        void UpdateTimeSong()
        {
            if (isPlaySong)
            {
                if (audioMusic.time > 0)
                {
                    txtTimeSong.text = audioMusic.time.ToString("F1") + " / " + timeClip.ToString("F1");
                }
            }
        }

        void CheckInputAddKey()
        {
            if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.LeftShift))
            {
                if (isPlaySong && !isPauseSong && !isPlayTest && CheckAddBeat())
                {
                    if (Input.GetKeyDown(KeyCode.Space))
                    {
                        isDualKey = true;
                    }
                    else
                    {
                        isDualKey = false;
                    }

                    isHoldKey = false;
                    countTimeHold = 0;
                    isAddFirstHold = false;
                    isKeyDown = true;

                    AddBeat();
                }
            }

            if ((isKeyDown && Input.GetKeyUp(KeyCode.Space) && isDualKey) || (isKeyDown && Input.GetKeyUp(KeyCode.LeftShift) && !isDualKey))
            {
                isKeyDown = false;

                if (isHoldKey)
                {
                    isHoldKey = false;
                    countTimeHold = 0;
                    isAddFirstHold = false;

                    if (CheckAddBeat())
                    {
                        AddBeat(PatternNote.DataNote.ETypeNote.holdLast);
                    }
                    else
                    {
                        int index = patternNote.listBeatNotes.Count - 1;

                        if (index >= 0)
                        {
                            if (patternNote.listBeatNotes.Count > 0)
                            {
                                AddBeat(PatternNote.DataNote.ETypeNote.holdLast, index);
                            }
                        }
                    }
                }
            }

            if (isKeyDown)
            {
                countTimeHold += Time.deltaTime;
                if (countTimeHold >= 0.2f)
                {
                    isHoldKey = true;
                }
            }

            if (isHoldKey && CheckAddBeat())
            {
                if (!isAddFirstHold)
                {
                    isAddFirstHold = true;
                    int index = patternNote.listBeatNotes.Count - 1;
                    if (index >= 0)
                    {
                        if (patternNote.listBeatNotes.Count > 0)
                        {
                            AddBeat(PatternNote.DataNote.ETypeNote.holdFirst, index);
                        }
                    }
                }
                AddBeat(PatternNote.DataNote.ETypeNote.hold);
            }
        }

        bool CheckAddBeat()
        {
            return (indexAdd != indexBeat);
        }

        void AddBeat(PatternNote.DataNote.ETypeNote _type = PatternNote.DataNote.ETypeNote.tap, int _index = -1)
        {
            indexAdd = indexBeat;

            PatternNote.BeatNotes beatNotes = new PatternNote.BeatNotes();

            if (_index == -1)
            {
                beatNotes.indexBeat = indexAdd;
                PatternNote.DataNote dataNote = new PatternNote.DataNote();
                dataNote.laneNote = 0;
                dataNote.typeNote = _type;
                dataNote.isDual = this.isDualKey;
                beatNotes.listDataNote.Add(dataNote);
                patternNote.listBeatNotes.Add(beatNotes);

                if (isDualKey)
                {
                    amountNote.dual += 1;
                }


                CheckTypeNote(_type);
            }
            else
            {
                CheckTypeNote(patternNote.listBeatNotes[_index].listDataNote[0].typeNote, true);
                patternNote.listBeatNotes[_index].listDataNote[0].typeNote = _type;
                patternNote.listBeatNotes[_index].listDataNote[0].isDual = this.isDualKey;
                if (isDualKey)
                {
                    amountNote.dual += 1;
                }
                CheckTypeNote(_type);
            }
        }

        void CheckTypeNote(PatternNote.DataNote.ETypeNote _type, bool isDecase = false)
        {
            if (_type == PatternNote.DataNote.ETypeNote.tap)
            {
                if (!isDecase)
                {
                    amountNote.tap++;
                    amountNote.total += 1;
                }
                else
                {
                    amountNote.tap--;
                    amountNote.total -= 1;
                }
            }
            else if (_type == PatternNote.DataNote.ETypeNote.flickLeft)
            {
                if (!isDecase)
                {
                    amountNote.swiftLeft++;
                    amountNote.total += 1;
                }
                else
                {
                    amountNote.swiftLeft--;
                    amountNote.total -= 1;
                }
            }
            else if (_type == PatternNote.DataNote.ETypeNote.flickRight)
            {
                if (!isDecase)
                {
                    amountNote.swiftRight++;
                    amountNote.total += 1;
                }
                else
                {
                    amountNote.swiftRight--;
                    amountNote.total -= 1;
                }

            }
            else
            {
                if (!isDecase)
                {
                    amountNote.hold++;
                    amountNote.total += 1;

                }
                else
                {
                    amountNote.hold--;
                    amountNote.total -= 1;

                }
            }

            InitGroupAmount(amountNote);
        }

        int countIndex = 0;
        public void HandleBeats(int _index)
        {
            if (_index == 0)
            {
                PlaySong();
            }
            indexBeat = _index;
            txtStatus.text = "index : " + indexBeat;

            if (isPlayTest && countIndex < patternNote.listBeatNotes.Count)
            {
                if (patternNote.listBeatNotes[countIndex].indexBeat == (_index))
                {
                    if (patternNote.listBeatNotes[countIndex].listDataNote[0].isDual)
                    {
                        noteDual++;
                    }
                    CheckTypeNote(patternNote.listBeatNotes[countIndex].listDataNote[0].typeNote);
                    countIndex += 1;

                    audioNoteAdd.Stop();
                    audioNoteAdd.Play();

                    ChangePicColor();
                }
            }
        }

        void ChangePicColor()
        {
            picColor.color = Color.red;
            StartCoroutine(DelayReturnColor());
        }

        IEnumerator DelayReturnColor()
        {
            yield return new WaitForSeconds(0.05f);
            picColor.color = Color.white;
        }

        public void HandleEndSong()
        {

        }
    }
}
