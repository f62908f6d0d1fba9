/*
 * Runs the dance song-selection page as a chain of asynchronous requests, each started from the
 * previous callback: album catalog, album-unlock check, player data, the player's album records,
 * then the selected album's song lists. HandleSelectAlbum picks between a locked view and loading
 * songs; LoadListMusic fires two requests in parallel and uses countHandle to wait for both before
 * building the song rows. The fields albumSelect, albumPlayer, songPlay, songLevel, playerSongPlay
 * and playerSongLevel form the current selection; CheckSelectSong repoints the last four before
 * every song action. Choices are handed to later pages through Bank.ClientData keys.
 */
using static DataAPI;
using DataStruct;
using System;
using System.Collections.Generic;
using UnityEngine;
using DataItemReward = DataStruct.DataItemReward;

public class PageDance : PageBase
{
    // Init UI
    private UIPageDance uiPageDance;
    /// <summary>
    /// UI payload shared across calls; dataSelectMusic is edited in place and its listdataMusic is
    /// reset on every album switch, then filled one row per song by SetSelectLevel.
    /// </summary>
    public UIPageDance.Data dataUI;

    // Data Player
    public DataPlayer playerData;
    /// <summary>
    /// Album catalog sorted by indexAlbum; SetUIAlbum builds album tiles in this order and uses its
    /// first entry when no album was stored earlier.
    /// </summary>
    public DataListAlbumPlay dataListSongAlbum;
    private DataAlbumPlay albumSelect;
    private DataSongPlay songPlay;
    private DataSongLevel songLevel;
    /// <summary>
    /// The player's per-album records; HandleSelectAlbum looks up albumPlayer here by idAlbumPlay.
    /// </summary>
    public PlayerDataListAlbumPlay playerDataListAlbumPlay;
    private DataPlayerAlbumPlay albumPlayer;
    private DataPlayerSongPlay playerSongPlay;
    private DataPlayerSongLevel playerSongLevel;

    /// <summary>
    /// Speed index restored from ClientData "speed" (default 1), changed by OnSelectSpeed and only
    /// written back when a song is started.
    /// </summary>
    private int indexSpeed;
    /// <summary>
    /// Join counter for the two parallel requests in LoadListMusic; reset to 0 before each pair so
    /// SetUISelectMusic runs once both replies are in.
    /// </summary>
    private int countHandle;

    // Language

    private DataLanguage langUnlockAlbum = new DataLanguage
    {
        en = "Congratulations. You have received new album.",
        th = "ยินดีด้วย คุณได้รับอัลบั้มใหม่"
    };


    #region Init Page
    /// <summary>
    /// Every selection field is given a fresh object before LoadAlbumPlay starts the chain, so
    /// handlers can read them before real data arrives; HandleLoadPlayerDataPlayer relies on the
    /// fresh playerData having an empty idPlayer to detect its first load.
    /// </summary>
    public override void Init()
    {
        base.Init();
        uiPageDance = uiBase.GetComponent<UIPageDance>();
        SoundControlScript.PlaySoundMusic("bgMusic2");
        dataUI = new UIPageDance.Data();
        playerData = new DataPlayer();
        albumSelect = new DataAlbumPlay();
        songPlay = new DataSongPlay();
        songLevel = new DataSongLevel();
        albumPlayer = new DataPlayerAlbumPlay();
        playerSongPlay = new DataPlayerSongPlay();
        playerSongLevel = new DataPlayerSongLevel();
  

        indexSpeed = Bank.ClientData.GetData<int>("speed", 1);
        uiPageDance.SetSpeed(indexSpeed);

        LoadAlbumPlay();
    }

    private void LoadAlbumPlay()
    {
        // First link of the load chain; each later request is started only from the previous
        // success callback.
        Bank.ConnectAPI.RequestAPI<DataListAlbumPlay>("test_album_plays/API_DataList_AlbumPlay", HandleLoadSongAlbumDataList,HandleFail);
    }

    public void HandleLoadSongAlbumDataList(DataListAlbumPlay _dataLists)
    {
        dataListSongAlbum = _dataLists;
        // Sorts ascending by indexAlbum, e.g. albums with indexes 3, 1, 2 become 1, 2, 3, so index
        // 1 becomes the default album.
        dataListSongAlbum.listData.Sort(CompareByIndex);

        Bank.ConnectAPI.RequestAPIPlayer<PlayerDataCheckUnlockAlbumPlay>("test_player_album_plays/API_Player_Check_Unlock_AlbumPlay", "p1", HandlePlayerDataCheckUnlockAlbumPlay,HandleFail);
    }

    public int CompareByIndex(DataAlbumPlay a, DataAlbumPlay b)
    {
        // Ascending comparison on indexAlbum for List.Sort.
        return a.indexAlbum.CompareTo(b.indexAlbum);
    }

    private void HandlePlayerDataCheckUnlockAlbumPlay(PlayerDataCheckUnlockAlbumPlay _data)
    {
        // When the server reports a newly unlocked album, a message box naming it is shown and
        // loading player data waits until that popup closes.
        if (_data.data.isUnlock)
        {
            // Show Popup Unlock Albbum
            Bank.ClientData.SetData<string>("strMessage", langUnlockAlbum.Get + "\n" + _data.data.dataAlbumPlay.nameAlbumPlay.Get);
            Bank.ClientData.SetData<int>("indexTypeMessage", 1);
            CallPopupPage(OrderPages.EPage.PopupMessageBox, HandleClosePopupMessage);
        }
        else
        {
            LoadDataPlayer();
        }
    }

    /// <summary>
    /// Resumes the chain whatever the confirm value, so closing the unlock message always continues
    /// to player data.
    /// </summary>
    void HandleClosePopupMessage(bool _isConfirm)
    {
        LoadDataPlayer();
    }

    private void LoadDataPlayer()
    {
        AssetLoading.LoadingDefault("Load data player...");
        Bank.ConnectAPI.RequestAPIPlayer<PlayerDataPlayer>("test_players/API_Player_Data_Player", "p1", HandleLoadPlayerDataPlayer, HandleFail);
    }

    public void HandleLoadPlayerDataPlayer(PlayerDataPlayer _dataPlayer)
    {
        // Read before playerData is overwritten: true only while the page still holds the empty
        // object from Init, so later reloads (after the energy popup) refresh only the energy UI
        // and do not rebuild the album list.
        bool isFirstLoad = string.IsNullOrEmpty(playerData.idPlayer);
        playerData = _dataPlayer.data;
        SetUIEnergy();
        AssetLoading.CloseLoading();

        if (isFirstLoad)
        {
            LoadPlayerAlbumPlay();
        }
    }

    /// <summary>
    /// Copies energy values from the player record, plus the constant refill time, into the
    /// speed/energy panel.
    /// </summary>
    private void SetUIEnergy()
    {
        dataUI.dataSelectSpeed = new UI_SelectSpeed.Data
        {
            EnergyCurrent = playerData.currentEnergy,
            EnergyMax = playerData.maxEnergy,
            EnergyTimeCurrent = playerData.secTime,
            energyTimeDefault = constantValue.timeEnergy
        };
        uiPageDance.InitEnergy(dataUI.dataSelectSpeed);
    }

    /// <summary>
    /// Also used by HandleClosePopUp to rebuild album tiles and reselect the stored album after a
    /// popup reports changes.
    /// </summary>
    public void LoadPlayerAlbumPlay()
    {
        AssetLoading.LoadingDefault("Load data player album...");
        Bank.ConnectAPI.RequestAPIPlayer<PlayerDataListAlbumPlay>("test_player_album_plays/API_Player_DataList_AlbumPlay", "p1", HandleLoadPlayerDataListAlbumPlay,HandleFail);
    }

    public void HandleLoadPlayerDataListAlbumPlay(PlayerDataListAlbumPlay _dataListPlayer)
    {
        playerDataListAlbumPlay = _dataListPlayer;

        SetUIAlbum();
    }

    public void SetUIAlbum()
    {
        dataUI.dataSelectAlbum = new UI_SelectAlbum.Data();

        // One tile per catalog album; an album shows locked when the player's total star count is
        // below its starUnlock, e.g. 10 stars against starUnlock 12 is locked, 12 against 12 is
        // open.
        for (int i = 0; i < dataListSongAlbum.listData.Count; i++)
        {
            DataAlbumPlay dataAlbumPlay = dataListSongAlbum.listData[i];
            UI_Album.Data dataUIAlbum = new UI_Album.Data();
            dataUIAlbum.Id = dataAlbumPlay.idAlbumPlay;
            dataUIAlbum.isLock = playerData.star < dataAlbumPlay.starUnlock;

            // Cover images load asynchronously into each tile's texture handler, so tiles reach
            // the UI before their images arrive.
            Bank.ConnectTexture2D.LoadTexture2D("imageCoverAlbum", dataAlbumPlay.loadNameImage, dataUIAlbum.TextureAlbum.HandleTexture2D, HandleFail);
            dataUI.dataSelectAlbum.listDataAlbum.Add(dataUIAlbum);
        }

        uiPageDance.Init(dataUI.dataSelectAlbum);

        // Restores the album stored by an earlier HandleSelectAlbum, so returning to this page
        // reopens the same album.
        if (Bank.ClientData.IsData("albumSelect"))
        {
            albumSelect = Bank.ClientData.GetData<DataAlbumPlay>("albumSelect");
            HandleSelectAlbum(albumSelect.idAlbumPlay);
        }
        else
        {
            HandleSelectAlbum(dataListSongAlbum.listData[0].idAlbumPlay);
        }

    }


    #endregion

    #region ActionUI
    /// <summary>
    /// Resolves the album and the player's record for it by id; on no match the fields keep their
    /// earlier values. Ends either in the locked view (SelectView 1), which opens the page
    /// immediately, or in LoadListMusic, which opens it after songs load.
    /// </summary>
    public void HandleSelectAlbum(string _albumId)
    {
        SoundControlScript.PlaySound("switchalbum");
        dataUI.dataSelectMusic.listdataMusic = new List<UI_Music.Data>();

        if (dataListSongAlbum.listData.Count > 0)
        {
            foreach (DataAlbumPlay album in dataListSongAlbum.listData)
            {
                if (album.idAlbumPlay == _albumId)
                {
                    albumSelect = album;
                    break;
                }
            }
        }

        bool isHasAlbum = false;

        if (playerDataListAlbumPlay.listData.Count > 0)
        {
            // The loop variable shares the field's name, hence the explicit this.albumPlayer on
            // assignment.
            foreach (DataPlayerAlbumPlay albumPlayer in playerDataListAlbumPlay.listData)
            {
                if (albumPlayer.idAlbumPlay == _albumId)
                {
                    this.albumPlayer = albumPlayer;
                    // Remembers the player's album record id for other pages through ClientData.
                    Bank.ClientData.SetData<string>("idPlayerAlbum", this.albumPlayer.idPlayerAlbumPlay);
                    isHasAlbum = true;
                    break;
                }
            }
        }

        // Saved every time so SetUIAlbum can restore this album on the next visit.
        Bank.ClientData.SetData<DataAlbumPlay>("albumSelect", albumSelect);

        dataUI.dataSelectMusic.NameAlbum = albumSelect.nameAlbumPlay.Get;
        dataUI.dataSelectMusic.CurrentStar = albumPlayer.GetStarAlbum;
        dataUI.dataSelectMusic.MaxStar = albumSelect.GetMaxStarAlbum;
        dataUI.dataSelectMusic.TargetStar = albumSelect.starUnlock;

        // Songs are not loaded when the player has no record for the album or too few stars; only
        // the header and star target are shown.
        if (!isHasAlbum || playerData.star < albumSelect.starUnlock)
        {
            dataUI.dataSelectMusic.SelectView = 1;
            uiPageDance.InitSelectMusic(dataUI.dataSelectMusic);
            uiPageDance.AnimBoxSelectMusic();
            AssetLoading.CloseLoading();
            OpenPage();
        }
        else
        {
            LoadListMusic();
        }
    }

    /// <summary>
    /// Both list requests go out at once and may answer in either order; each handler increments
    /// countHandle and the second one triggers SetUISelectMusic.
    /// </summary>
    private void LoadListMusic()
    {
        AssetLoading.LoadingDefault("Load data player music...");
        countHandle = 0;
        LoadDataListSongPlay(albumSelect.idAlbumPlay);
        LoadPlayerDataListSongPlay(albumPlayer.idPlayerAlbumPlay);
    }

    /// <summary>
    /// An unlocked album builds one row per song with that song's saved level (view 0); a locked
    /// album shows the challenge view (view 2) built from the first song's first level, the same
    /// entry OnClickLiveLock plays.
    /// </summary>
    private void SetUISelectMusic()
    {
        if (albumPlayer.isUnlock)
        {

            foreach (DataSongPlay songPlay in albumSelect.listSongPlay)
            {
                // Per-song key written by SetSelectLevel; a song never chosen before starts at
                // level index 0.
                int indexLevel = Bank.ClientData.GetData<int>(songPlay.idSongPlay + "_selectSongLevel", 0);

                SetSelectLevel(indexLevel, songPlay.idSongPlay);
            }

            dataUI.dataSelectMusic.SelectView = 0;
            uiPageDance.InitSelectMusic(dataUI.dataSelectMusic);
            uiPageDance.AnimBoxSelectMusic();
        }
        else
        {
            songLevel = albumSelect.listSongPlay[0].listSongLevel[0];
            dataUI.dataSelectMusic.SelectView = 2;
            dataUI.dataSelectMusic.NameMusicChallenge = albumSelect.listSongPlay[0].dataSong.nameSong.Get;
            dataUI.dataSelectMusic.detailChallenge = albumSelect.dataConditionChallenge.detailCondition.Get;
            dataUI.dataSelectMusic.bonusRed = songLevel.redBonus;
            dataUI.dataSelectMusic.bonusGreen = songLevel.greenBonus;
            dataUI.dataSelectMusic.bonusBlue = songLevel.blueBonus;
            dataUI.dataSelectMusic.EnergyUse = songLevel.energyLevel;
            uiPageDance.InitSelectMusic(dataUI.dataSelectMusic);
            uiPageDance.AnimBoxSelectMusic();
        }

        AssetLoading.CloseLoading();
        OpenPage();
    }

    private void LoadDataListSongPlay(string _idAlbumPlay)
    {
        DataAPI.DR_DataListSongPlay dR = new DataAPI.DR_DataListSongPlay();
        dR.idAlbumPlay = _idAlbumPlay;

        Bank.ConnectAPI.RequestAPIParam<DataAPI.DataListSongPlay, DataAPI.DR_DataListSongPlay>("test_song_plays/API_DataList_SongPlay",dR, HandleDataListSongPlay,HandleFail);
    }

    private void LoadPlayerDataListSongPlay(string idPlayerAlbumPlay)
    {
        DR_PlayerDataListSongPlay dR = new DR_PlayerDataListSongPlay();
        dR.idPlayerAlbumPlay = idPlayerAlbumPlay;

        Bank.ConnectAPI.RequestAPIParamPlayer<DataAPI.PlayerDataListSongPlay, DataAPI.DR_PlayerDataListSongPlay>("test_player_song_plays/API_Player_DataList_SongPlay", "p1", dR, HandlePlayerDataListSongPlay,HandleFail);
    }

    private void HandleDataListSongPlay(DataAPI.DataListSongPlay _dataList)
    {
        // Replaces the song list on the selected album object, which CheckSelectSong and
        // SetUISelectMusic read afterwards.
        albumSelect.listSongPlay = _dataList.listData;

        CheckHandleSongPlay();
    }

    private void HandlePlayerDataListSongPlay(DataAPI.PlayerDataListSongPlay _dataList)
    {
        // Stores the player's song records on albumPlayer so CheckSelectSong can match them by
        // idSongPlay.
        albumPlayer.listPlayerSongPlay = _dataList.listData;
        CheckHandleSongPlay();
    }

    /// <summary>
    /// Called by both list handlers; the page is shown only on the second call.
    /// </summary>
    private void CheckHandleSongPlay()
    {
        countHandle++;

        if (countHandle >= 2)
        {
            SetUISelectMusic();
        }
    }

    /// <summary>
    /// Starts play for a song and level. Index 4 is the MV entry: it is forced to cost 0 energy and
    /// stored with mode "mv", others use "dance". If current energy is below the level cost, e.g. 3
    /// against 5, the energy popup opens instead.
    /// </summary>
    public void SetSelectMusic(int _levelindex, string _songId)
    {
        SoundControlScript.PlaySound("pressbtn");
        CheckSelectSong(_levelindex, _songId);

        if (_levelindex == 4)
        {
            songLevel.energyLevel = 0;
            songLevel.indexLevel = _levelindex;
        }

        if (playerData.currentEnergy >= songLevel.energyLevel)
        {
            Bank.ClientData.SetData<int>("speed", indexSpeed);
            Bank.ClientData.SetData<DataSongLevel>("songLevel", songLevel);
            Bank.ClientData.SetData<DataSongPlay>("songPlay", songPlay);
            Bank.ClientData.SetData<DataPlayerSongLevel>("playerSongLevel", playerSongLevel);
            Bank.ClientData.SetData<string>("loadNameImage", albumSelect.loadNameImage);
            // Normal play passes an empty challenge condition, unlike OnClickLiveLock which passes
            // the album's condition.
            Bank.ClientData.SetData<DataConditionChallenge>("conditionData", new DataConditionChallenge());

            if (_levelindex == 4)
            {
                Bank.ClientData.SetData<string>("mode", "mv");
            }
            else
            {
                Bank.ClientData.SetData<string>("mode", "dance");
            }

            // Everything the next page needs is stored in ClientData before leaving, since only
            // the target page is passed here.
            ClosePage(OrderPages.EPage.PageSelectTeamDance);
        }
        else
        {
            //Call ShowPopup Energy
            CallPopupPage(OrderPages.EPage.PopupUseBottleEnergy, HandleClosePopupUseEnergy);
        }
    }

    /// <summary>
    /// Plays the challenge of a locked album: always the first song's first level, checked against
    /// energy like normal play.
    /// </summary>
    public void OnClickLiveLock()
    {
        SoundControlScript.PlaySound("pressbtn");

        songPlay = albumSelect.listSongPlay[0];
        songLevel = songPlay.listSongLevel[0];

        if (playerData.currentEnergy >= songLevel.energyLevel)
        {
            // Cleared so no earlier song's player record is handed to the challenge.
            playerSongLevel = new DataPlayerSongLevel(); // Reset value

            Bank.ClientData.SetData<int>("speed", indexSpeed);
            Bank.ClientData.SetData<DataSongLevel>("songLevel", songLevel);
            Bank.ClientData.SetData<DataSongPlay>("songPlay", songPlay);
            Bank.ClientData.SetData<DataPlayerSongLevel>("playerSongLevel", playerSongLevel);
            Bank.ClientData.SetData<string>("loadNameImage", albumSelect.loadNameImage);
            Bank.ClientData.SetData<string>("mode", "dance");
            Bank.ClientData.SetData<DataConditionChallenge>("conditionData", albumSelect.dataConditionChallenge);

            ClosePage(OrderPages.EPage.PageSelectTeamDance);
        }
        else
        {
            //Call ShowPopup Energy
            CallPopupPage(OrderPages.EPage.PopupUseBottleEnergy, HandleClosePopupUseEnergy);
        }
    }

    /// <summary>
    /// Reloads player data only when the popup confirms; because idPlayer is already set, that only
    /// refreshes the energy panel.
    /// </summary>
    void HandleClosePopupUseEnergy(bool confirm)
    {
        if (confirm)
        {
            LoadDataPlayer();
        }
    }

    /// <summary>
    /// Used both by the level buttons and by SetUISelectMusic for each song. It repoints the
    /// selection, saves the chosen index per song, builds that song's row and replaces or appends
    /// it in listdataMusic. Here the level is taken by list position, while CheckSelectSong matches
    /// by indexLevel value.
    /// </summary>
    public void SetSelectLevel(int _indexLevel, string _songId)
    {
        SoundControlScript.PlaySound("selectlevelsong");
        CheckSelectSong(_indexLevel, _songId);

        Bank.ClientData.SetData<int>(songPlay.idSongPlay + "_selectSongLevel", _indexLevel);

        // An index past the song's levels yields a synthetic MV level, e.g. a song with 4 levels
        // and index 4 gets indexLevel 4 and energy 0.
        if (_indexLevel < songPlay.listSongLevel.Count)
        {
            songLevel = songPlay.listSongLevel[_indexLevel];
        }
        else
        {
            songLevel = new DataSongLevel
            {
                energyLevel = 0,
                indexLevel = 4
            };
        }
       

        bool isUnlockExpert = false;
        bool isMv = false;
        bool is2Donly = false;

        // MV counts as unlocked once the player has any level record for this song.
        if (playerSongPlay.listPlayerSongLevel.Count > 0)
        {
            isMv = true;
        }

        // Expert unlocks when any player record matches a level whose indexLevel is 2; the break
        // only leaves the inner loop, so remaining records are still checked.
        foreach (DataPlayerSongLevel tempSongLevel in playerSongPlay.listPlayerSongLevel)
        {
            //unlock expert
            for (int i = 0; i < songPlay.listSongLevel.Count; i++)
            {
                if (tempSongLevel.idSongLevel == songPlay.listSongLevel[i].idSongLevel)
                {
                    if (songPlay.listSongLevel[i].indexLevel == 2)
                    {
                        isUnlockExpert = true;
                        break;
                    }
                }
            }
           
        }

        // Without an animation name the song is 2D only and the MV option is turned off even if it
        // was unlocked.
        if (string.IsNullOrEmpty(songPlay.dataSong.nameAnimation))
        {
            isMv = false;
            is2Donly = true;
        }

        dataUI.dataSelectMusic.SelectView = 0;
        dataUI.dataSelectMusic.NameAlbum = albumSelect.nameAlbumPlay.Get;
        dataUI.dataSelectMusic.CurrentStar = albumPlayer.GetStarAlbum;
        dataUI.dataSelectMusic.MaxStar = albumSelect.GetMaxStarAlbum;
        dataUI.dataSelectMusic.TargetStar = albumSelect.starUnlock;
        var data = new UI_Music.Data
        {
            IdMusic = songPlay.idSongPlay,
            NameMusic = songPlay.dataSong.nameSong.Get,
            LevelSelect = _indexLevel,
            Red = songLevel.redBonus,
            Green = songLevel.greenBonus,
            Blue = songLevel.blueBonus,
            MaxNote = songLevel.GetMaxColorScore,
            EnergyUse = songLevel.energyLevel,
            isUnlockExpert = isUnlockExpert,
            isUnlockMV = isMv,
            is2Donly = is2Donly,
            listSpItemDrop = new List<ItemPrefab.Data>()
        };

        // Rank values are shown only when the player has a record for the chosen level, which
        // CheckSelectSong signals through a non-empty idPlayerSongLevel.
        if (!string.IsNullOrEmpty(playerSongLevel.idPlayerSongLevel))
        {
            data.Score = playerSongLevel.indexRankScore;
            data.Combo = playerSongLevel.indexRankCombo;
            data.Clear = playerSongLevel.indexRankClear;
        }
        

        // Stars per difficulty for indexLevel 0 to 3, each 0 when not played.
        data.StarEasy = GetStar(0);
        data.StarNormal = GetStar(1);
        data.StarHard = GetStar(2);
        data.StarExpert = GetStar(3);

        // Reward thumbnails load asynchronously into each item's texture handler.
        foreach (DataItemReward item in songLevel.listItemReward)
        {
            ItemPrefab.Data itemPrefabData = new ItemPrefab.Data();

            Bank.ConnectTexture2D.LoadTexture2D("thumbnailItem", item.dataItem.loadNameThumbnail, itemPrefabData.itemTexture.HandleTexture2D, HandleFail);
            data.listSpItemDrop.Add(itemPrefabData);
        }

        bool isReplaced = false;
        // Keeps one row per song: an existing row with the same song id is replaced, otherwise the
        // row is appended, so repeated level changes update in place.
        for (int i = 0; i < dataUI.dataSelectMusic.listdataMusic.Count; i++)
        {
            if (dataUI.dataSelectMusic.listdataMusic[i].IdMusic ==  songPlay.idSongPlay)
            {
                dataUI.dataSelectMusic.listdataMusic[i] = data;
                isReplaced = true;
                break;
            }
        }

        if (!isReplaced)
        {
            dataUI.dataSelectMusic.listdataMusic.Add(data);
        }

        uiPageDance.InitSelectMusic(dataUI.dataSelectMusic);
    }

    /// <summary>
    /// Finds the first level of the current song whose indexLevel equals _index, then returns the
    /// star of the player's record for that level; 0 when there is no such level or no record. The
    /// break stops at the first matching level even if it has no record.
    /// </summary>
    int GetStar(int _index)
    {
        for (int i = 0; i < songPlay.listSongLevel.Count; i++)
        {
            if (songPlay.listSongLevel[i].indexLevel == _index)
            {
                foreach (var list in playerSongPlay.listPlayerSongLevel)
                {
                    if (list.idSongLevel == songPlay.listSongLevel[i].idSongLevel)
                    {
                        return list.star;
                    }
                }
                break;
            }
            
        }

        return 0;
    }

    /// <summary>
    /// Ignored for the MV entry (index 4); stores the selection and opens the skill reward page,
    /// whose close result decides whether album data reloads.
    /// </summary>
    public void OnClickAchievement(int _levelindex, string _songId)
    {
        SoundControlScript.PlaySound("pressbtn");
        if (_levelindex == 4)
        {
            return;
        }
        CheckSelectSong(_levelindex, _songId);

        Bank.ClientData.SetData<DataSongLevel>("songLevel", songLevel);
        Bank.ClientData.SetData<DataSongPlay>("songPlay", songPlay);
        Bank.ClientData.SetData<DataPlayerSongLevel>("playerSongLevel", playerSongLevel);

        CallPopupPage(OrderPages.EPage.PageSkillReward,HandleClosePopUp);
    }


    /// <summary>
    /// Same selection handoff as OnClickAchievement plus rankingMode "dance"; the ranking popup has
    /// no close callback.
    /// </summary>
    public void OnClickRanking(int _levelindex, string _songId)
    {
        SoundControlScript.PlaySound("pressbtn");
        if (_levelindex == 4)
        {
            return;
        }

        CheckSelectSong(_levelindex, _songId);

        Bank.ClientData.SetData<DataSongLevel>("songLevel", songLevel);
        Bank.ClientData.SetData<DataSongPlay>("songPlay", songPlay);
        Bank.ClientData.SetData<string>("rankingMode", "dance");
        CallPopupPage(OrderPages.EPage.PopupRankingSongLevel);
    }

    /// <summary>
    /// Resets the four selection fields to fresh objects first, so an unmatched id or level leaves
    /// empty values instead of the previous song's. Song and player song match by id, level by
    /// indexLevel, and the player level by idSongLevel; the return ends the search at the first
    /// matching record.
    /// </summary>
    private void CheckSelectSong(int _levelIndex,string _songId)
    {
        songPlay = new DataSongPlay();
        songLevel = new DataSongLevel();
        playerSongPlay = new DataPlayerSongPlay();
        playerSongLevel = new DataPlayerSongLevel();

        foreach (DataSongPlay dataSong in albumSelect.listSongPlay)
        {
            if (dataSong.idSongPlay == _songId)
            {
                songPlay = dataSong;
                break;
            }
        }

        foreach (DataSongLevel dataLevel in songPlay.listSongLevel)
        {
            if (dataLevel.indexLevel == _levelIndex)
            {
                songLevel = dataLevel;
                break;
            }
        }

        foreach (DataPlayerSongPlay dataPlayerSongPlay in albumPlayer.listPlayerSongPlay)
        {
            if (dataPlayerSongPlay.idSongPlay == _songId)
            {
                playerSongPlay = dataPlayerSongPlay;
                break;
            }
        }

        foreach (DataPlayerSongLevel dataPlayerSongLevel in playerSongPlay.listPlayerSongLevel)
        {
            if (dataPlayerSongLevel.idSongLevel == songLevel.idSongLevel)
            {
                playerSongLevel = dataPlayerSongLevel;
                return;
            }
        }
    }

    /// <summary>
    /// A true result means the popup changed player data, so album records are reloaded and the
    /// album view is rebuilt.
    /// </summary>
    public void HandleClosePopUp(bool _isUpdate)
    {
        if (_isUpdate)
        {
            LoadPlayerAlbumPlay();
        }
    }

    /// <summary>
    /// Only updates the page and UI; the value is written to ClientData when a song starts.
    /// </summary>
    public void OnSelectSpeed(int _speed)
    {
        indexSpeed = _speed;
        SoundControlScript.PlaySound("selectsetting");
        uiPageDance.SetSpeed(indexSpeed);
    }

    /// <summary>
    /// Opens the same energy popup as the low-energy path, sharing its close handler.
    /// </summary>
    public void HandlePlusEnergy()
    {
        SoundControlScript.PlaySound("pressbtn");
        CallPopupPage(OrderPages.EPage.PopupUseBottleEnergy, HandleClosePopupUseEnergy);
    }
    #endregion

    /// <summary>
    /// Shared failure callback for every request and texture load here; it only logs the error.
    /// </summary>
    public void HandleFail(string error)
    {
        Debug.Log(error);
    }
}
