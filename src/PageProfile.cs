/*
 * Builds the player profile page from a chain of server requests, each started from the previous
 * one's success handler. It loads the album plays and then each album's song plays one at a time.
 * It then loads the player's own album and song records the same way, with the shared counter
 * countIndexLoad walking each list in turn. Once both trees are in, star totals are summed per
 * difficulty and the player record is fetched, which fills the UI data and opens the page. The
 * name popup and the card picker both end by fetching the player record again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static DataAPI;
using SWNetwork;
using DataStruct;
using Bank;

/// <summary>
/// The star counters are filled once per Init; later reloads of the player record reuse them
/// without summing again.
/// </summary>
public class PageProfile : PageBase
{
    #region  ==========![ DATA ]!========== 
    private UIPageProfile uiProfile;
    public UIPageProfile.Data dataUi;
    public DataPlayer dataPlayer;
    private DataMemberCard cardChangeImageProFile;
    private int indexClassProducer;
    public string nameEditChange = "";
    /// <summary>
    /// CheckClassProducer picks the index and clamps it to this array's length, so adding a name
    /// would add a band for levels 61 to 70.
    /// </summary>
    private string[] classProducers = new string[] {
        "Beginner Producer",
        "Learning Producer",
        "Proficient Producer",
        "Advanced Producer",
        "Expert Producer",
        "Experience Producer",
    };

    #endregion
    
    #region  ==========![ LOAD DATA ]!========== 

    public override void Init()
    {
        base.Init();

        uiProfile = uiBase.GetComponent<UIPageProfile>();
        dataPlayer = new DataPlayer();

        // The counters start from zero here because CheckStar only adds to them.
        maxStar = 0;
        easyStar = 0;
        normalStar = 0;
        hardStar = 0;
        expertStar = 0;

        LoadDataListAlbum();
    }
    #endregion

    #region ========================================== LOAD DATA ALBUM ==========================================

    private List<DataAlbumPlay> listAlbumPlay;
    /// <summary>
    /// Index into whichever list is loading: album plays in the first phase, player album plays in
    /// the second; each success handler advances it by one.
    /// </summary>
    private int countIndexLoad;

    private void LoadDataListAlbum()
    {   
        // The next step of the chain is only ever started from a success handler, never from
        // HandleFail.
        Bank.ConnectAPI.RequestAPI<DataListAlbumPlay>("test_album_plays/API_DataList_AlbumPlay",HandleDataListAlbumPlay,HandleFail);
    }
    private void HandleDataListAlbumPlay(DataListAlbumPlay _dataList){
        listAlbumPlay = _dataList.listData;

        countIndexLoad = 0;
        // With an empty album list the check goes straight on to the player data.
        CheckLoadDataListSongPlay();
    }

    private void LoadDataListSongPlay(string _id){
        DR_DataListSongPlay _data = new DR_DataListSongPlay();
        _data.idAlbumPlay = _id;

        Bank.ConnectAPI.RequestAPIParam<DataListSongPlay,DR_DataListSongPlay>("test_song_plays/API_DataList_SongPlay",_data,HandleDataListSongPlay,HandleFail);
    }
    private void HandleDataListSongPlay(DataListSongPlay _dataList){

        // Only one song request is in flight at a time, so the reply belongs to the album at the
        // current index.
        listAlbumPlay[countIndexLoad].listSongPlay = _dataList.listData;
        countIndexLoad++;
        CheckLoadDataListSongPlay();
    }
    private void CheckLoadDataListSongPlay(){
        // With three albums, requests go out for index 0, 1 and 2, and the fourth check moves on
        // to LoadDataPlayerAlbumPlay.
        if(countIndexLoad < listAlbumPlay.Count){
            LoadDataListSongPlay(listAlbumPlay[countIndexLoad].idAlbumPlay);
        }
        else{ 
            LoadDataPlayerAlbumPlay();
        }
    }
    #endregion

    #region ========================================== LOAD DATA PLAYER ALBUM PLAY & SONG PLAY ==========================================

    private List<DataPlayerAlbumPlay> listPlayerAlbumPlay;

    private void LoadDataPlayerAlbumPlay(){
        Bank.ConnectAPI.RequestAPIPlayer<PlayerDataListAlbumPlay>("test_player_album_plays/API_Player_DataList_AlbumPlay","p1",HandlePlayerDataListAlbumPlay,HandleFail);
    }
    private void HandlePlayerDataListAlbumPlay(PlayerDataListAlbumPlay _dataList){
        listPlayerAlbumPlay = _dataList.listData;

        // The counter is reused for the second list, so it is reset before walking it.
        countIndexLoad = 0;
        CheckLoadPlayerDataListSongPlay();
    }
    private void LoadPlayerDataListSongPlay(string _id){
        DR_PlayerDataListSongPlay _data = new DR_PlayerDataListSongPlay();
        _data.idPlayerAlbumPlay = _id;

        Bank.ConnectAPI.RequestAPIParamPlayer<PlayerDataListSongPlay,DR_PlayerDataListSongPlay>("test_player_song_plays/API_Player_DataList_SongPlay","p1",_data,HandlePlayerDataListSongPlay,HandleFail);
    }
    private void HandlePlayerDataListSongPlay(PlayerDataListSongPlay _dataList){
        listPlayerAlbumPlay[countIndexLoad].listPlayerSongPlay = _dataList.listData;
        countIndexLoad++;
        CheckLoadPlayerDataListSongPlay();
    }
    private void CheckLoadPlayerDataListSongPlay(){
        if(countIndexLoad < listPlayerAlbumPlay.Count){
            LoadPlayerDataListSongPlay(listPlayerAlbumPlay[countIndexLoad].idPlayerAlbumPlay);
        }
        else{
            // CheckStar needs both the album tree and the player tree, so it runs only after the
            // last player song list is stored.
            CheckStar();
            UpdateCardImageProfile();
        }
    }
    #endregion

    #region =================================== NEW ====================================================
    private int maxStar;
    private int easyStar;
    private int normalStar;
    private int hardStar;
    private int expertStar;

    /// <summary>
    /// For every level of every song of every album, adds the player's stars to one counter per
    /// difficulty and the level's top star count to maxStar. Example: indexLevel 2, player star 3
    /// and maxStar 5 add 3 to hardStar and 5 to maxStar. An indexLevel outside 0 to 3 still counts
    /// toward maxStar but toward no difficulty.
    /// </summary>
    private void CheckStar(){

        for(int i = 0; i < listAlbumPlay.Count; i++){
            DataAlbumPlay _data = listAlbumPlay[i];
            for(int s = 0; s < _data.listSongPlay.Count; s++){
                DataSongPlay _dataSP = _data.listSongPlay[s];

                for(int l = 0; l < _dataSP.listSongLevel.Count; l++){
                    DataSongLevel _dataSL = _dataSP.listSongLevel[l];
                    int star = GetStarPlayer(_data.idAlbumPlay,_dataSP.idSongPlay,_dataSL.idSongLevel);
                    
                    switch(_dataSL.indexLevel){
                        case 0:
                            easyStar += star;
                            break;
                        case 1:
                            normalStar += star;
                            break;
                        case 2:
                            hardStar += star;
                            break;
                        case 3:
                            expertStar += star;
                            break;
                    }
                    maxStar += _dataSL.maxStar;
                }
            }
        }
    }

    /// <summary>
    /// Matches the album id, then the song id, then the level id. The breaks stop the search at the
    /// first album and the first song with a matching id, so a later duplicate is never read. A
    /// miss at any depth returns 0.
    /// </summary>
    private int GetStarPlayer(string _idAlbumPlay,string _idSongPlay,string _idSongLevel){

        for(int albumPlay  = 0; albumPlay < listPlayerAlbumPlay.Count; albumPlay++){
            if(listPlayerAlbumPlay[albumPlay].idAlbumPlay == _idAlbumPlay){
                for(int songPlay = 0; songPlay < listPlayerAlbumPlay[albumPlay].listPlayerSongPlay.Count; songPlay++){
                    if(listPlayerAlbumPlay[albumPlay].listPlayerSongPlay[songPlay].idSongPlay == _idSongPlay){
                        for(int songLevel = 0; songLevel < listPlayerAlbumPlay[albumPlay].listPlayerSongPlay[songPlay].listPlayerSongLevel.Count; songLevel++){
                            if(listPlayerAlbumPlay[albumPlay].listPlayerSongPlay[songPlay].listPlayerSongLevel[songLevel].idSongLevel == _idSongLevel){
                                return listPlayerAlbumPlay[albumPlay].listPlayerSongPlay[songPlay].listPlayerSongLevel[songLevel].star;
                            }
                        }
                        break;
                    }
                }
                break;
            }
        }
        return 0;
    }

    #endregion

    #region =================================== UPDATE ====================================================

    private void UpdateCardImageProfile()
    {
        // The loading overlay shown here is closed in LoadProfilePlayer once the UI has been
        // filled.
        AssetLoading.LoadingDefault("Update Data Player...");
        Bank.ConnectAPI.RequestAPIPlayer<PlayerDataPlayer>("test_players/API_Player_Data_Player", "p1", HandleLoadPlayerData,HandleFail);
    }

    private void HandleLoadPlayerData(PlayerDataPlayer _playerData){

        dataPlayer = _playerData.data;

        // Example: level 25 is not a multiple of ten, so floor(2.5) gives 2, Proficient Producer;
        // level 30 gives 30 / 10 - 1, also 2.
        indexClassProducer = CheckClassProducer(dataPlayer.levelPlayer);

        LoadProfilePlayer();
    }

    /// <summary>
    /// Maps a player level to an index into classProducers in steps of ten, with each multiple of
    /// ten closing its band: levels 1 to 10 give 0, 11 to 20 give 1, 51 to 60 give 5. Level 0 and
    /// levels above 60 are held to the first and the last class.
    /// </summary>
    private int CheckClassProducer (int _level){
        int lv = 0;

        if (_level % 10 != 0)
        {
            lv = Mathf.FloorToInt(_level / 10f);
        }
        else
        {
            lv = (_level / 10) - 1;
        }

        return Mathf.Clamp(lv, 0, classProducers.Length - 1);
    }

    public void LoadProfilePlayer()
    {
        // A new Data object is built on each call, so nothing from an earlier load carries over;
        // the star fields come from the counters summed by CheckStar.
        dataUi = new UIPageProfile.Data();
        dataUi._level = dataPlayer.levelPlayer;
        dataUi._CurrentStar = dataPlayer.star;
        dataUi._easyPoint = easyStar;
        dataUi._normalPoint = normalStar;
        dataUi._hardPoint = hardStar;
        dataUi._expertPoint = expertStar;
        dataUi._maxLevel = constantValue.maxExpPlayer;
        dataUi._nickNames = dataPlayer.namePlayer;
        dataUi._ProducerId = dataPlayer.producerId;
        dataUi._producerBarName = classProducers[indexClassProducer];
        dataUi._currentLevel = dataPlayer.currentExp;  
        dataUi._maxStar = maxStar;


        // The card image reaches the UI through the callback of dataUi._imgProducerCard, apart
        // from uiProfile.Init below.
        Bank.ConnectTexture2D.LoadTexture2D("imageCardMember", dataPlayer.dataMemberCard.loadNameImage, dataUi._imgProducerCard.HandleTexture2D, HandleFailTexture);

        uiProfile.Init(dataUi);
        AssetLoading.CloseLoading();
        OpenPage();
    }

    public void HandleCallPopupEditName()
    {
        SoundControlScript.PlaySound("pressbtn", false);
        Bank.ClientData.SetData<string>("username", dataPlayer.namePlayer, true);
        CallPopupPage(OrderPages.EPage.PopUpCreateProducerName, HandleClosePopupEditName, false);
    }

    public void HandleClosePopupEditName(bool _isComplete)
    {
        // Only a completed edit reloads the player record; the star totals are not summed again.
        if (_isComplete)
        {
            UpdateCardImageProfile();

        }
    }

    public void HandleOnClickProfile()
    {
        SoundControlScript.PlaySound("pressbtn", false);
        CallPopupPage(OrderPages.EPage.PageCollection, HanedleClosePopupImageFile, false);
    }

    /// <summary>
    /// The chosen card is read back from client data under "CardProfileSelect", with a new
    /// DataMemberCard as the default when nothing is stored.
    /// </summary>
    private void HanedleClosePopupImageFile(bool _isConfrim)
    {
        if (_isConfrim)
        {
            DataMemberCard _dataMemberTemp = Bank.ClientData.GetData<DataMemberCard>("CardProfileSelect", new DataMemberCard(), true);
            string _charIdChange = _dataMemberTemp.idMemberCard;

            // An empty id, or the card already on the profile, sends no request.
            if(!string.IsNullOrEmpty(_charIdChange) && dataPlayer.dataMemberCard.idMemberCard != _charIdChange){

                DataActionChangeCardProfile _dataAction = new DataActionChangeCardProfile();
                _dataAction.idCardProfileChange = _charIdChange;

                Bank.ConnectAPI.RequestAPIAction<DataActionChangeCardProfile>("test_players/API_Action_Change_Card_Profile","p1",_dataAction,HandleChangeImage,HandleFail);
            }
        }

    }

    /// <summary>
    /// A failed card image load is ignored.
    /// </summary>
    private void HandleFailTexture(string _error)
    {

    }

    /// <summary>
    /// Once the server confirms the change, the player record is fetched again so the new card is
    /// shown.
    /// </summary>
    private void HandleChangeImage(bool _isComplete)
    {
        if(_isComplete){
            UpdateCardImageProfile();
        }
    }



    #endregion




}
