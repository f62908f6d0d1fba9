/*
 * Runs the startup load sequence, with each step started from the previous step's success
 * callback. When the page finishes opening, it applies frame-rate and quality settings. It then
 * asks the card-model API for the character model bundle and checks that bundle's version, asking
 * the player to confirm if a download is needed. After the bundle loads, it fetches player data
 * and closes into the page that matches how far the player has set up.
 */
using UnityEngine;
using DataStruct;

public class PageLoadAsset : PageBase
{
    /// <summary>
    /// HandleDataUpdateAsset appends the download size and " MB" after this text.
    /// </summary>
    DataLanguage langRequestAsset = new DataLanguage{en = "The game has been updated with additional information ", th = "เกมมีการอัพเดตข้อมูลเพิ่มเติม ขนาด "};

    DataLanguage langRequestFail = new DataLanguage{en = "Connection error\nunable to check the game data version.", th = "การเชื่อมต่อผิดพลาด\nไม่สามารถตรวจสอบเวอร์ชั่นข้อมูลเกมได้"};
    
    UIPageLoadAsset uiPageLoadAsset;

    /// <summary>
    /// Held from the version check until the popup closes, so a confirm loads the same bundle that
    /// was checked.
    /// </summary>
    Bank.ConnectAssetBundles.DataAssetBundle dataAssetBundle;

    public override void Init(){
        base.Init();

        uiPageLoadAsset = uiBase.GetComponent<UIPageLoadAsset>();
        uiPageLoadAsset.Init();

        OpenPage();
    }

    protected override void OpenFinish(){
        base.OpenFinish();

        // A stored value of 0 gives 30 fps; any other value gives 60.
        if(MemoryData.LoadDataInt("framerate") == 0){
            Application.targetFrameRate = 30;
        }else{
            Application.targetFrameRate = 60;
        }

        QualitySettings.SetQualityLevel(MemoryData.LoadDataInt("graphic", 2));

        uiPageLoadAsset.SetUI("Asset model character");
        LoadAssetModelCharacter();
    }

    void LoadAssetModelCharacter(){
        DataAPI.DR_DataCardModel request = new DataAPI.DR_DataCardModel();
        request.nameAssetBundle = "asset_mc";

        Bank.ConnectAPI.RequestAPIParam<DataAPI.DataCardModel, DataAPI.DR_DataCardModel>("test_card_models/API_Data_CardModel", request, HandleDataCardModel, HandleFail<DataAPI.DataCardModel>);
    }

    void HandleDataCardModel(DataAPI.DataCardModel _data){
        Bank.ConnectAssetBundles.CheckUpdateAsset("assetModelCharacter", _data.data.loadNameAssetModel, "", _data.data.versionAsset, HandleDataUpdateAsset, HandleDataUpdateFail);
    }

    void HandleDataUpdateAsset(Bank.ConnectAssetBundles.DataAssetBundle _dataAsset){
        dataAssetBundle = _dataAsset;
        
        if(dataAssetBundle.isUpdateAsset){
            // The size is formatted with "##.00", so 12.5 becomes "12.50" and 0.5 becomes ".50".
            // The value 0 in indexTypeMessage marks this message as separate from the failure
            // message, which uses 1.
            Bank.ClientData.SetData<string>("strMessage", langRequestAsset.Get + _dataAsset.size.ToString("##.00") + " MB");
            Bank.ClientData.SetData<int>("indexTypeMessage", 0);

            CallPopupPage(OrderPages.EPage.PopupMessageBox, HandleClosePopupMessage);
        }else{
            LoadDataAsset(dataAssetBundle);
        }
    }

    /// <summary>
    /// Declining the download ends the same way as a failed version check, in LostConnect.
    /// </summary>
    void HandleClosePopupMessage(bool _isConfirm){
        if(_isConfirm){
            LoadDataAsset(dataAssetBundle);
        }else{
            LostConnect();
        }
    }

    void LoadDataAsset(Bank.ConnectAssetBundles.DataAssetBundle _dataAsset){
        // Progress is passed to the page's percent bar through HandleUpdatePercent.
        Bank.ConnectAssetBundles.LoadAssetBundleUnCheckingVersion<GameObject>(_dataAsset, HandleUpdatePercent, HandleLoadAssetModelComplete, HandleAssetFail<GameObject>);
    }
    
    void HandleDataUpdateFail(string _error){
        Bank.ClientData.SetData<string>("strMessage", langRequestFail.Get);
        Bank.ClientData.SetData<int>("indexTypeMessage", 1);

        CallPopupPage(OrderPages.EPage.PopupMessageBox, HandleClosePopupMessageFail);
    }

    void HandleClosePopupMessageFail(bool _isConfirm){
        LostConnect();
    }

    void HandleUpdatePercent(float _ratePer){
        uiPageLoadAsset.UpdatePercent(_ratePer);
    }

    /// <summary>
    /// Completion of the bundle load is what moves the sequence on to the player-data step.
    /// </summary>
    void HandleLoadAssetModelComplete(GameObject _obj){
        LoadDataPlayer();
    }

    void LoadDataPlayer(){
        uiPageLoadAsset.SetUI("Load data player...");
        
        Bank.ConnectAPI.RequestAPIPlayer<DataAPI.PlayerDataPlayer>("test_players/API_Player_Data_Player", "p1", HandleLoadPlayerData, HandleFail<DataAPI.PlayerDataPlayer>);
    }

    /// <summary>
    /// No player name leads to PageCreateProducerName. A name without a character leads to
    /// PageSelectStartMember. Both present leads to PageLobby, and only this case switches to the
    /// Main scene.
    /// </summary>
    void HandleLoadPlayerData(DataAPI.PlayerDataPlayer _playerData){
        if(!string.IsNullOrEmpty(_playerData.data.namePlayer)){
            if(!string.IsNullOrEmpty(_playerData.data.idCharacter)){
                ClosePage(OrderPages.EPage.PageLobby, OrderPages.EScene.Main);
            }else{
                ClosePage(OrderPages.EPage.PageSelectStartMember, OrderPages.EScene.None);
            }
        }else{
            ClosePage(OrderPages.EPage.PageCreateProducerName, OrderPages.EScene.None);
        }
    }
}
