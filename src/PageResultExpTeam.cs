/*
 * Runs the exp result screen after a song. It sends the exp update and then the relationship
 * points for the team to the server, each waiting for the other, and only then builds the screen.
 * Each card's gain comes from the song level's difficulty and is doubled when the isExpSelect flag
 * was set; the first card gets twice that. The gain is played out in rounds that start one second
 * after the page opens, and the UI animation calls back for the next round until no card gains any
 * more. The OK button leaves toward the dance or challenge page, checking for a song reward first
 * in dance mode.
 */
using Bank;
using static DataAPI;
using DataStruct;
using SWNetwork;
using System.Collections.Generic;
using UnityEngine;


public class PageResultExpTeam : PageBase
{
    #region  ==========![ DATA ]!========== 

    private UIPageResultExpTeam uiPageResultExpTeam;
    public UIPageResultExpTeam.Data dataUi;
    public DataPlayerTeam dataPlayerTeam;
    private string mode;
    private DataPlayerMemberCard dataPlayerMemberCard;
    public DataPlayerMemberCard dataPlayerTeamList;
    private DataSongLevel dataSongLevel;

    /// <summary>
    /// SetDataTeam adds one entry per card; listExpForCard keeps a copy of each card's starting
    /// gain.
    /// </summary>
    public List<float> currentUp;
    public List<int> listExpForCard;

    private bool isUseExpX;
    private int ExpPointUpCard;
    private int ExpPointUpCenter;

    /// <summary>
    /// Remaining gain per card, in team order; UpExp takes from it each round until it reaches 0.
    /// </summary>
    public List<int> listExpPoints;
    
    #endregion

    #region  ==========![ LOAD DATA ]!========== 

    public override void Init()
    {   
        base.Init();

        uiPageResultExpTeam = uiBase.GetComponent<UIPageResultExpTeam>();
        dataUi = new UIPageResultExpTeam.Data();
        dataPlayerTeam = Bank.ClientData.GetData<DataStruct.DataPlayerTeam>(new DataPlayerTeam(), true);
        dataSongLevel = Bank.ClientData.GetData<DataStruct.DataSongLevel>("songLevel", new DataSongLevel(), true);
        dataPlayerMemberCard = new DataPlayerMemberCard();
        dataPlayerTeamList = new DataPlayerMemberCard();

        listExpForCard = new List<int>();

        isUseExpX = Bank.ClientData.GetData<bool>("isExpSelect", false, true);
        // OnClickOk and HandleClosePopUp act only on "dance" or "challenge".
        mode = Bank.ClientData.GetData<string>("mode","",true);

        ActionUpdateExpTeam();
    }
    private void ActionUpdateExpTeam(){

        DataActionUpdateExpPlayerMemberCard _param = new DataActionUpdateExpPlayerMemberCard();
        _param.idSongLevel = dataSongLevel.idSongLevel;
        _param.idPlayerTeam = dataPlayerTeam.idPlayerTeam;
        _param.isUseCoupon = isUseExpX;

        Bank.ConnectAPI.RequestAPIAction<DataActionUpdateExpPlayerMemberCard>("test_player_teams/API_Action_Update_Exp_Player_MemberCard","p1",_param,HandleActionUpExpTeam,HandleFail);
    }
    /// <summary>
    /// The coupon flag is cleared only on this success path.
    /// </summary>
    private void HandleActionUpExpTeam(bool _isComplete){
        if(_isComplete){
            Bank.ClientData.SetData<bool>("isExpSelect", false, true);

            ActionUpdateRelationship();
        }
    }

    private void ActionUpdateRelationship(){
        DataActionAddRelationshipPoint _param = new DataActionAddRelationshipPoint();
    
        for (int i = 0; i < dataPlayerTeam.listPlayerMemberCard.Count; i++)
        {
            dataPlayerTeamList = dataPlayerTeam.listPlayerMemberCard[i];
            _param.listIdPlayerMemberCard.Add(dataPlayerTeam.listPlayerMemberCard[i].idPlayerMemberCard);
        }

        // Sends the id of every card in the team, in list order.
        Bank.ConnectAPI.RequestAPIAction<DataActionAddRelationshipPoint>("test_player_member_cards/API_Action_Add_Relationship_Point","p1",_param,HandleActionRelation,HandleFail);
    }
    private void HandleActionRelation(bool _isConfirm){
        if(_isConfirm){
            // The screen starts from the team as read in Init, not from a server reply.
            SetDataTeam(dataPlayerTeam);
        }
    }

    public void SetDataTeam(DataPlayerTeam _dataPlayerTeam)
    {
        dataPlayerTeam = _dataPlayerTeam;

        // The gain follows difficulty index 0 to 3; any other index leaves ExpPointUpCard at its
        // previous value, which is 0 on a fresh page.
        listExpPoints = new List<int>();

        //คะแนนที่ได้รับ
        if(dataSongLevel.indexLevel == 0){
            ExpPointUpCard = constantValue.expSongEasy;
        }else if (dataSongLevel.indexLevel == 1){
            ExpPointUpCard = constantValue.expSongNormal;
        }else if (dataSongLevel.indexLevel == 2){
            ExpPointUpCard = constantValue.expSongHard;
        }else if (dataSongLevel.indexLevel == 3){
            ExpPointUpCard = constantValue.expSongExpert;
        }
        #region ========================================== CHECK COUPON ==========================================
        // With a base gain of 50, the coupon makes it 100 and the first card gets 200; without it
        // the cards get 50 and the first gets 100.
        if (isUseExpX)
        {
            ExpPointUpCard += ExpPointUpCard;
        }
        ExpPointUpCenter = ExpPointUpCard * 2;

        #endregion

        // For each card the UI gets the start exp and level, the gain, the card display data and
        // one animation entry for its starting state.
        for (int i = 0; i < dataPlayerTeam.listPlayerMemberCard.Count; i++)
        {
            dataPlayerTeamList = dataPlayerTeam.listPlayerMemberCard[i];

            dataUi.ExpCurrent.Add(dataPlayerTeamList.exp);
            dataUi.ExpMax.Add(dataPlayerTeamList.GetMaxExp(constantValue.expCard));

            dataUi.LevelCurrent.Add(dataPlayerTeamList.level);
            dataUi.LevelMax.Add(dataPlayerTeamList.GetMaxLevel);

            if(i == 0)
            {
                dataUi.ExpPlus.Add(ExpPointUpCenter);
                listExpPoints.Add(ExpPointUpCenter);
            }else{
                dataUi.ExpPlus.Add(ExpPointUpCard);
                listExpPoints.Add(ExpPointUpCard);
            }

            UICardMember.Data _uiAdd = new UICardMember.Data();
            _uiAdd.IdCard = dataPlayerTeamList.dataMemberCard.idMemberCard;
            _uiAdd.LevelCard = dataPlayerTeamList.level;
            _uiAdd.RareRityCard = dataPlayerTeamList.dataMemberCard.GetIndexRarity;
            _uiAdd.EnchanceCard = dataPlayerTeamList.enhance;
            _uiAdd.StarCard = dataPlayerTeamList.star;
            _uiAdd.ColorCard = dataPlayerTeamList.dataMemberCard.indexTypeColor;

            // The thumbnail goes to the card's image handler by callback; a failure goes to
            // HandleFail, which does nothing.
            Bank.ConnectTexture2D.LoadTexture2D("thumbnailCardMember", dataPlayerTeamList.dataMemberCard.loadNameThumbnail, _uiAdd.ImgCharCard.HandleTexture2D, HandleFail);

            dataUi.listdataCard.Add(_uiAdd);

            UIUpdateGateExpTeam.AnimData _animData = new UIUpdateGateExpTeam.AnimData();
            _animData.ExpCurrent = dataPlayerTeamList.exp;
            _animData.ExpMax = dataPlayerTeamList.GetMaxExp(constantValue.expCard);

            _animData.LevelCurrent = dataPlayerTeamList.level;
            _animData.LevelMax = dataPlayerTeamList.GetMaxLevel;
            _animData.idCard = dataPlayerTeamList.idPlayerMemberCard;

            dataUi.listdataGateExp.Add(_animData);
        }
        uiPageResultExpTeam.Init(dataUi);

        // currentUp and listExpForCard get one entry per card, in the same order as ExpPlus.
        for (int j = 0; j < dataPlayerTeam.listPlayerMemberCard.Count; j++)
        {
            currentUp.Add(0);
            listExpForCard.Add(dataUi.ExpPlus[j]);
        }

        OpenPage();

        // Invoke delays the first exp round by one second, after the page is opened.
        Invoke(nameof(CheckUpdateExpTeam), 1);
    }

    /// <summary>
    /// One round: the animation list is rebuilt and UpExp adds an entry for each card that still
    /// gains. If any did, the UI animates them and calls this method again; a round with no entries
    /// ends the loop.
    /// </summary>
    private void CheckUpdateExpTeam()
    {
        dataUi.listdataGateExp = new List<UIUpdateGateExpTeam.AnimData>();
        for (int i = 0; i < dataPlayerTeam.listPlayerMemberCard.Count; i++)
        {
            UpExp(dataPlayerTeam.listPlayerMemberCard[i], i);
        }

        if (dataUi.listdataGateExp.Count > 0)
        {
            uiPageResultExpTeam.AnimExpUp(dataUi.listdataGateExp, CheckUpdateExpTeam);
            Debug.Log("AnimUp Exp : " + dataUi.listdataGateExp[0].ExpCurrent);
        }
    }

    /// <summary>
    /// Moves the lesser of the remaining gain and the room to the next level onto the card.
    /// Example: max 100, exp 70, 50 left gives room 30, so 30 is used and 20 stays. The card
    /// reaches 100, goes up a level and resets to 0, and the next round spends the 20 against the
    /// new level's max. The card object changes only on a level-up.
    /// </summary>
    private void UpExp(DataPlayerMemberCard _dataPlayerMemberCard, int _indexExpUp)
    {
        //------------ exp current
        string _id = _dataPlayerMemberCard.idPlayerMemberCard;
        int _expMaxOrigin = _dataPlayerMemberCard.GetMaxExp(constantValue.expCard) - _dataPlayerMemberCard.exp;

        int _expMax = _dataPlayerMemberCard.GetMaxExp(constantValue.expCard);
        int _levelCurrent = _dataPlayerMemberCard.level;
        int _levelMax = _dataPlayerMemberCard.GetMaxLevel;

        int _expUp = 0;

        //------------ exp plus
        if (_dataPlayerMemberCard.level >= _dataPlayerMemberCard.GetMaxLevel 
        || listExpPoints[_indexExpUp] <= 0)
        {
            // A card at its top level gets no more gain, and a negative remainder counts as none.
            listExpPoints[_indexExpUp] = 0;
        }

        if (listExpPoints[_indexExpUp] > _expMaxOrigin)
        {
            listExpPoints[_indexExpUp] = listExpPoints[_indexExpUp] - _expMaxOrigin;
            _expUp = _expMaxOrigin;
        }
        else if (listExpPoints[_indexExpUp] <= _expMaxOrigin)
        {
            _expUp = listExpPoints[_indexExpUp];
            listExpPoints[_indexExpUp] = 0;
        }

        // Only a card that still gains exp gets an entry, so the rounds end once every card's gain
        // is used or it is at its top level.
        if (_expUp > 0)
        {
            UIUpdateGateExpTeam.AnimData _data = new UIUpdateGateExpTeam.AnimData();
            _data.ExpCurrent = _dataPlayerMemberCard.exp + _expUp;
            _data.ExpMax = _expMax;
            _data.LevelCurrent = _levelCurrent;
            _data.LevelMax = _levelMax;
            _data.idCard = _id;
            dataUi.listdataGateExp.Add(_data);
        }

        // Reaching exactly the max is the level-up; exp returns to 0 so the next round's room is
        // the full new max.
        if (_dataPlayerMemberCard.exp + _expUp == _dataPlayerMemberCard.GetMaxExp(constantValue.expCard))
        {
            _dataPlayerMemberCard.level++;
            _dataPlayerMemberCard.exp = 0;
        }
    }

    private void HandleFail(string _fail)
    {

    }

    #endregion

    #region  ==========![ ON CLICK ]!========== 
    public void OnClickOk()
    {
        SoundControlScript.PlaySound("pressbtn",false);

        // Any other mode leaves the button without effect.
        if(mode == "dance"){
            LoadPlayerDataSongLevel();
        }else if(mode == "challenge"){
            HandleClosePopUp(true);
        }
    }

    private void LoadPlayerDataSongLevel(){

        AssetLoading.LoadingDefault("Check unlock achievement song...");
        
        DR_PlayerDataSongLevel _data = new DR_PlayerDataSongLevel();
        _data.idSongLevel = dataSongLevel.idSongLevel;

        Bank.ConnectAPI.RequestAPIParamPlayer<PlayerDataSongLevel,DR_PlayerDataSongLevel>("test_player_song_levels/API_Player_Data_SongLevel","p1",_data,HandleParamSongLevel,HandleFail);
    }
    private void HandleParamSongLevel(PlayerDataSongLevel _data){
        AssetLoading.CloseLoading();
        // A song reward is stored under "playerSongLevel" before its popup opens; closing that
        // popup leads to the same exit as having no reward.
        if(_data.data.IsGetItemSkillPlayReward){
            Bank.ClientData.SetData<DataPlayerSongLevel>("playerSongLevel",_data.data,true);
            CallPopupPage(OrderPages.EPage.PageSkillReward,HandleClosePopUp,false);
        }else{
            HandleClosePopUp(true);
        }
    }

    /// <summary>
    /// The confirm flag is not read: the exit page depends only on mode, and both exits go to the
    /// SelectDance scene.
    /// </summary>
    private void HandleClosePopUp(bool _isConfrim){
        if (mode == "dance")
        {
            ClosePage(OrderPages.EPage.PageDance, OrderPages.EScene.SelectDance, 0.4f);
        }
        else if (mode == "challenge")
        {
            ClosePage(OrderPages.EPage.PageSelectChallenge, OrderPages.EScene.SelectDance, 0.4f);
        }
    }
    
    #endregion
}
