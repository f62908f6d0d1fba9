/*
 * Applies player actions to data tables kept in memory. Each Action method reads a player's tables
 * through _GetDataTablePlayer, or shared tables through _GetDataTable and the Get helpers, changes
 * the records, and writes the changed tables back with SetDataClient. Most lookups are linear
 * scans by id, and when nothing matches the code keeps going with a new default object or index 0
 * rather than stopping. Every action returns true except two: ActionUseEnergyPlay returns false
 * when energy is short, and ActionCheckConditionChallenge returns the result of its check. Play
 * results feed stars, ranks and experience, the CHECK region tests a team against a challenge
 * condition, and purchases and gifts charge a price through CheckRemoveResourcePlayer before
 * granting items through AddItem, AddUnlockItem or the handler CheckAddItem picks.
 */
using System;
using System.Collections.Generic;
using static DataAPI;
using DataPlayerItem = DataStruct.DataPlayerItem;
using DataStruct;
using UnityEngine;

public partial class GenerateMockupDataStruck
{
    #region MAIN

    #region UPDATE ACTION

    /// <summary>
    /// Sets the player's selected dub to the requested id and saves the player record; the id is
    /// stored exactly as given.
    /// </summary>
    private bool ActionChangeDub(string _idPlayer, DataActionChangeDub _data)
    {
        DataAPI.PlayerDataPlayer dataPlayer = _GetDataTablePlayer<PlayerDataPlayer>("players/API_Player_Data_Player", _idPlayer);
        dataPlayer.data.idDub = _data.idDub;
        SetDataClient<PlayerDataPlayer>("players/API_Player_Data_Player", dataPlayer);
        return true;
    }

    /// <summary>
    /// Same read, change and save cycle as ActionChangeDub, applied to the selected stage.
    /// </summary>
    private bool ActionChangeStagePlay(string _idPlayer, DataActionChangeStagePlay _data)
    {
        PlayerDataPlayer dataPlayer = _GetDataTablePlayer<PlayerDataPlayer>("players/API_Player_Data_Player", _idPlayer);
        dataPlayer.data.idStagePlay = _data.idStagePlay;
        SetDataClient<PlayerDataPlayer>("players/API_Player_Data_Player", dataPlayer);
        return true;
    }

    /// <summary>
    /// Records one play of a song level. It finds the album, song and level entries in the player's
    /// album-play table and creates any that are missing. It then updates the best score, best
    /// combo, clear count, stars and rank indices, adds any newly earned stars to the player's
    /// total and marks the album unlocked. Finally it saves the player table and then the
    /// album-play table.
    /// </summary>
    private bool ActionAddScorePlay(string _idPlayer, DataActionAddScorePlay _data)
    {
        PlayerDataPlayer dataPlayer = _GetDataTablePlayer<PlayerDataPlayer>("players/API_Player_Data_Player", _idPlayer);

        PlayerDataListAlbumPlay playerDataAlbumPlay = _GetDataTablePlayer<PlayerDataListAlbumPlay>("player_album_plays/API_Player_DataList_AlbumPlay", _idPlayer);

        // indexAlbumSong stays 0 when no album id matches, so the result is then written to the
        // first album in the list.
        int indexAlbumSong = 0;
        int indexSong = 0;

        // Both start as new objects; an empty idPlayerSongPlay or idPlayerSongLevel afterwards is
        // how the code below tells that no stored entry was found.
        DataPlayerSongPlay songPlay = new DataPlayerSongPlay();
        DataPlayerSongLevel songLevel = new DataPlayerSongLevel();

        // The album is the player's album the request names, found in the player's own list.
        for (int i = 0; i < playerDataAlbumPlay.listData.Count; i++)
        {
            if (playerDataAlbumPlay.listData[i].idPlayerAlbumPlay == _data.idPlayerAlbumPlay)
            {
                indexAlbumSong = i;
                break;
            }
        }

        // The song is searched in every album's song list, and once it is found, its level is
        // searched inside it; indexSong records the song's position within that album's list.
        for (int i = 0; i < playerDataAlbumPlay.listData.Count; i++)
        {
            for (int j = 0; j < playerDataAlbumPlay.listData[i].listPlayerSongPlay.Count; j++)
            {
                DataPlayerSongPlay _songPlay = playerDataAlbumPlay.listData[i].listPlayerSongPlay[j];
                if (_songPlay.idSongPlay == _data.idSongPlay)
                {
                    songPlay = _songPlay;
                    indexSong = j;
                    for (int k = 0; k < playerDataAlbumPlay.listData[i].listPlayerSongPlay[j].listPlayerSongLevel.Count; k++)
                    {
                        DataPlayerSongLevel _songLevel = playerDataAlbumPlay.listData[i].listPlayerSongPlay[j].listPlayerSongLevel[k];
                        if (_songLevel.idSongLevel == _data.idSongLevel)
                        {
                            songLevel = _songLevel;
                            break;
                        }
                    }
                    break;
                }
            }
        }

        DataSongPlay dataSongPlay = GetDataSongPlay(_data.idSongPlay);
        DataSongLevel dataSongLevel = GetDataSongLevel(_data.idSongLevel);
        bool isSongPlay = false;
        // New song entry: its id is the player id joined to the song id, and isSongPlay makes it
        // appended rather than written over an existing slot later.
        if (String.IsNullOrEmpty(songPlay.idPlayerSongPlay))
        {
            songPlay.idPlayerSongPlay = _idPlayer + dataSongPlay.idSongPlay;
            songPlay.idPlayer = _idPlayer;
            songPlay.idSongPlay = dataSongPlay.idSongPlay;
            isSongPlay = true;
        }

        bool isAdd = false;
        int star = 0;
        // Stars are counted against the best values including this play, so a weaker run never
        // loses a star. Example: conditionScore 5000, stored best 5200, this score 4100 gives Max
        // 5200, which still earns the score star.
        if (Mathf.Max(_data.score, songLevel.heightScore) >= dataSongLevel.conditionScore)
        {
            star += 1;
        }
        if (Mathf.Max(_data.combo, songLevel.heightCombo) >= dataSongLevel.conditionCombo)
        {
            star += 1;
        }
        // The +1 counts the current play before heightClear itself is incremented below. Example:
        // conditionClear 3 and two stored clears, so this play earns the clear star.
        if (songLevel.heightClear + 1 >= dataSongLevel.conditionClear)
        {
            star += 1;
        }

        // First play of this level: the entry is built from this run alone with one clear, and all
        // of its stars go straight onto the player's total.
        if (String.IsNullOrEmpty(songLevel.idPlayerSongLevel))
        {
            songLevel.idPlayerSongLevel = _idPlayer + dataSongLevel.idSongLevel;
            songLevel.idPlayer = _idPlayer;
            songLevel.idSongLevel = dataSongLevel.idSongLevel;
            songLevel.heightScore = _data.score;
            songLevel.heightCombo = _data.combo;
            songLevel.heightClear = 1;
            songLevel.star = star;
            dataPlayer.data.star += star;
            isAdd = true;
        }
        else
        {
            if (_data.score > songLevel.heightScore)
            {
                songLevel.heightScore = _data.score;
            }
            if (_data.combo > songLevel.heightCombo)
            {
                songLevel.heightCombo = _data.combo;
            }
            // Only the gain is added to the player, which keeps the player's star total equal to
            // the sum of the per-level best stars. Example: stored 1, now 3, so the player gains
            // 2.
            if (star > songLevel.star)
            {
                dataPlayer.data.star += (star - songLevel.star);
                songLevel.star = star;
            }
            songLevel.heightClear++;
        }
        // Ranks are derived from the updated best values after either branch has run, so they
        // already include this play.
        songLevel.indexRankScore = dataSongLevel.dataAchievementSong.GetIndexRankScore(songLevel.heightScore);
        songLevel.indexRankCombo = dataSongLevel.dataAchievementSong.GetIndexRankCombo(songLevel.heightCombo);
        songLevel.indexRankClear = dataSongLevel.dataAchievementSong.GetIndexRankClear(songLevel.heightClear);
        if (isAdd)
        {
            songPlay.listPlayerSongLevel.Add(songLevel);
        }
        else
        {
            // Existing level: the stored entry with the same idPlayerSongLevel is replaced by the
            // updated one; if no entry matches, nothing is replaced.
            for (int i = 0; i < songPlay.listPlayerSongLevel.Count; i++)
            {
                if (songPlay.listPlayerSongLevel[i].idPlayerSongLevel == songLevel.idPlayerSongLevel)
                {
                    songPlay.listPlayerSongLevel[i] = songLevel;
                    break;
                }
            }
        }

        // A song entry new to the player is appended to the chosen album; an existing one is
        // written back at position indexSong in that album.
        if (isSongPlay)
        {
            playerDataAlbumPlay.listData[indexAlbumSong].listPlayerSongPlay.Add(songPlay);
        }
        else
        {
            playerDataAlbumPlay.listData[indexAlbumSong].listPlayerSongPlay[indexSong] = songPlay;
        }

        // Any recorded play unlocks the album it was written to, and the player record is saved
        // before the album table.
        playerDataAlbumPlay.listData[indexAlbumSong].isUnlock = true;
        SetDataClient<PlayerDataPlayer>("players/API_Player_Data_Player", dataPlayer);
        SetDataClient<PlayerDataListAlbumPlay>("player_album_plays/API_Player_DataList_AlbumPlay", playerDataAlbumPlay);

        return true;
    }

    /// <summary>
    /// Records one challenge attempt in the shared challenge list, matched by both challenge id and
    /// player id. It creates or updates the player's record and keeps the best score together with
    /// its song and combo. It marks the challenge cleared when all three star conditions of the
    /// song level are met.
    /// </summary>
    private bool ActionAddScoreChallenge(string _idPlayer, DataActionAddScoreChallenge _data)
    {
        PlayerDataPlayer dataPlayer = _GetDataTablePlayer<PlayerDataPlayer>("players/API_Player_Data_Player", _idPlayer);
        DataListPlayerChallenge dataPlayerChallenge = GetDataListPlayerChallenge();
        DataChallenge dataChallenge = GetDataChallenge(_data.idChallenge);
        DataPlayerChallenge playerChallenge = new DataPlayerChallenge();
        DataSongPlay dataSong = GetDataSongPlay(_data.idSongPlay);
        DataSongLevel dataLevel = GetDataSongLevel(_data.idSongLevel);
        bool isExits = false;
        for (int i = 0; i < dataPlayerChallenge.listData.Count; i++)
        {
            if (dataPlayerChallenge.listData[i].idChallenge == _data.idChallenge && dataPlayerChallenge.listData[i].idPlayer == _idPlayer)
            {
                playerChallenge = dataPlayerChallenge.listData[i];
                isExits = true;
                break;
            }
        }
        if (!isExits)
        {
            playerChallenge.idPlayer = _idPlayer;
            // New record id: the player id, the letters cl and a random number from 0 to 99998,
            // because the upper bound of the int overload of Random.Range is exclusive.
            playerChallenge.idPlayerChallenge = _idPlayer + "cl" + UnityEngine.Random.Range(0, 99999);
            playerChallenge.idChallenge = dataChallenge.idChallenge;
            playerChallenge.clearChallenge = 1;
        }
        else
        {
            playerChallenge.clearChallenge++;
        }
        // Because the test is >=, an equal score still replaces the stored song and combo with
        // this attempt's.
        if (_data.score >= playerChallenge.scoreChallenge)
        {
            playerChallenge.scoreChallenge = _data.score;
            playerChallenge.dataSongPlay = dataSong;
            playerChallenge.comboChallenge = _data.combo;
        }

        // Unlike ActionAddScorePlay, the score and combo stars use only this attempt's values,
        // while the clear star uses the total clear count. Example: with conditionClear 2, a first
        // attempt has clearChallenge 1 and cannot clear, whatever its score.
        int countStar = 0;
        if (_data.score >= dataLevel.conditionScore)
        {
            countStar += 1;
        }
        if (_data.combo >= dataLevel.conditionCombo)
        {
            countStar += 1;
        }
        if (playerChallenge.clearChallenge >= dataLevel.conditionClear)
        {
            countStar += 1;
        }
        // isClear is only ever set to true here and never reset, so a cleared challenge stays
        // cleared after later, weaker attempts.
        if (countStar >= 3)
        {
            playerChallenge.isClear = true;
        }

        // Only a new record is appended before the list is saved.
        if (!isExits)
        {
            dataPlayerChallenge.listData.Add(playerChallenge);
        }

        // The challenge list is saved under the key GetDataListPlayerChallenge as one shared
        // table, not under a per-player table path.
        SetDataClient<DataListPlayerChallenge>("GetDataListPlayerChallenge", dataPlayerChallenge);
        return true;
    }

    /// <summary>
    /// Despite the name, only messages marked as read are removed; unread ones stay in the list.
    /// </summary>
    private bool ActionDeleteAllMessage(string _idPlayer)
    {
        PlayerDataListMessage dataListMessage = _GetDataTablePlayer<PlayerDataListMessage>("player_messages/API_Player_DataList_Message", _idPlayer);
        // Walking backwards means RemoveAt only shifts entries that have already been visited, so
        // no message is skipped.
        for (int i = dataListMessage.listData.Count - 1; i >= 0; i--)
        {
            if (dataListMessage.listData[i].isRead)
            {
                dataListMessage.listData.RemoveAt(i);
            }
        }

        SetDataClient<PlayerDataListMessage>("player_messages/API_Player_DataList_Message", dataListMessage);
        return true;
    }

    /// <summary>
    /// Adds affinity to each listed card of rarity index 2 or higher: 2 points for the first listed
    /// card (the team's first slot) and 1 for every other card. Points are capped at 100.
    /// </summary>
    private bool ActionAddRelationshipPoint(string _idPlayer, DataActionAddRelationshipPoint _data)
    {
        PlayerDataListMemberCard dataMemerCard = _GetDataTablePlayer<PlayerDataListMemberCard>("player_member_cards/API_Player_DataList_MemberCard", _idPlayer);
        for (int i = 0; i < dataMemerCard.listData.Count; i++)
        {
            for (int j = 0; j < _data.listIdPlayerMemberCard.Count; j++)
            {
                // A card matches only if its id is listed and its rarity index is at least 2; the
                // position j of the first matching id decides the bonus.
                if (dataMemerCard.listData[i].idPlayerMemberCard == _data.listIdPlayerMemberCard[j] && dataMemerCard.listData[i].dataMemberCard.GetIndexRarity >= 2)
                {
                    if (j == 0)
                    {
                        dataMemerCard.listData[i].relationshipPoint += 2;
                    }
                    else
                    {
                        dataMemerCard.listData[i].relationshipPoint++;
                    }
                    // Below 100 the loop simply moves on to the next card; only a card reaching
                    // 100 is clamped and gets isRelationship set. Example: 99 plus 2 is 101 and is
                    // stored as 100 with the flag; 97 plus 2 stays at 99 without it.
                    if (dataMemerCard.listData[i].relationshipPoint < 100)
                    {
                        break;
                    }
                    else
                    {
                        dataMemerCard.listData[i].relationshipPoint = 100;
                    }
                    dataMemerCard.listData[i].isRelationship = true;
                    break;
                }
            }
        }

        SetDataClient<PlayerDataListMemberCard>("player_member_cards/API_Player_DataList_MemberCard", dataMemerCard);
        return true;
    }

    /// <summary>
    /// Adds player experience for one finished song level and saves it both to the player's own
    /// record and to the matching entry in the shared player list.
    /// </summary>
    private bool ActionUpdateExpPlayer(string _idPlayer, DataActionUpdateExpPlayer _data)
    {
        PlayerDataPlayer dataPlayer = _GetDataTablePlayer<PlayerDataPlayer>("players/API_Player_Data_Player", _idPlayer);

        // Level 60 acts as the cap: the method returns true without changing or saving anything.
        if (dataPlayer.data.levelPlayer == 60)
        {
            return true;
        }

        DataSongLevel dataSongLevel = GetDataSongLevel(_data.idSongLevel);
        int maxExp = 1000;
        int amountExpCal = 0;
        // Experience for level index 0 to 3 is 10, 20, 50 or 100; any other index grants nothing.
        switch (dataSongLevel.indexLevel)
        {
            case 0: amountExpCal = 10; break;
            case 1: amountExpCal = 20; break;
            case 2: amountExpCal = 50; break;
            case 3: amountExpCal = 100; break;
        }
        dataPlayer.data.currentExp += amountExpCal;
        // Every level needs the same 1000 points and the overflow carries over. Example: 950 plus
        // 100 is 1050, so the player rises one level with 50 points. At most 100 is gained per
        // call, so a single level-up per call covers every case.
        if (dataPlayer.data.currentExp >= maxExp)
        {
            int dis = dataPlayer.data.currentExp - maxExp;
            dataPlayer = PlayerUpLevel(dataPlayer, dis);
        }
        // The shared list entry for this player is overwritten with the updated data so that both
        // stores agree; if the player is not in the list, only the player record changes.
        DataListPlayer listPlayer = GetDataListPlayer();
        for (int i = 0; i < listPlayer.listData.Count; i++)
        {
            if (listPlayer.listData[i].idPlayer == _idPlayer)
            {
                listPlayer.listData[i] = dataPlayer.data;
                break;
            }
        }
        SetDataClient<DataListPlayer>("GetDataListPlayer", listPlayer);
        SetDataClient<PlayerDataPlayer>("players/API_Player_Data_Player", dataPlayer);
        return true;
    }

    /// <summary>
    /// Gives experience to every card of the chosen team after a song level. A card can rise
    /// through as many level thresholds as the amount covers.
    /// </summary>
    private bool ActionUpdateExpPlayerMemberCard(string _idPlayer, DataActionUpdateExpPlayerMemberCard _data)
    {
        PlayerDataListMemberCard dataListPlayerMemberCard = _GetDataTablePlayer<PlayerDataListMemberCard>("player_member_cards/API_Player_DataList_MemberCard", _idPlayer);
        PlayerDataListTeam dataTeam = _GetDataTablePlayer<PlayerDataListTeam>("player_teams/API_Player_DataList_Team", _idPlayer);
        DataPlayerTeam team = new DataPlayerTeam();
        // An unmatched team id leaves team as a new DataPlayerTeam.
        for (int i = 0; i < dataTeam.listData.Count; i++)
        {
            if (dataTeam.listData[i].idPlayerTeam == _data.idPlayerTeam)
            {
                team = dataTeam.listData[i];
                break;
            }
        }
        DataSongLevel dataSongLevel = GetDataSongLevel(_data.idSongLevel);
        int amountExpCal = 0;
        // Base experience for level index 0 to 3 is 100, 200, 300 or 400, and 0 for any other
        // index; it is doubled when a coupon is used.
        switch (dataSongLevel.indexLevel)
        {
            case 0: amountExpCal = 100; break;
            case 1: amountExpCal = 200; break;
            case 2: amountExpCal = 300; break;
            case 3: amountExpCal = 400; break;
        }
        if (_data.isUseCoupon)
        {
            amountExpCal *= 2;
        }

        for (int f = 0; f < team.listPlayerMemberCard.Count; f++)
        {
            for (int i = 0; i < dataListPlayerMemberCard.listData.Count; i++)
            {
                if (dataListPlayerMemberCard.listData[i].idPlayerMemberCard == team.listPlayerMemberCard[f].idPlayerMemberCard)
                {
                    DataPlayerMemberCard memberCard = dataListPlayerMemberCard.listData[i];
                    int amountExp = amountExpCal;
                    // The card in the first team slot gets double again. Example: index 2 with a
                    // coupon in slot 0 gives 300 times 2 times 2, which is 1200.
                    if (f == 0)
                    {
                        amountExp *= 2;
                    }
                    // Each pass fills at most the rest of the current level (maxExpCal) and
                    // subtracts what it used, so leftover experience rolls into the next level.
                    // Example with a threshold of 100: exp 80 and 150 to give uses 20, levels up
                    // with exp 0, and 130 remains for the next pass.
                    while (amountExp > 0)
                    {
                        if (memberCard.level < memberCard.GetMaxLevel)
                        {
                            // GetMaxExp is evaluated again on every pass, after any level change,
                            // so the threshold is read fresh for the card's current level.
                            int maxExpCal = memberCard.GetMaxExp(tableDataConstantValue.expCard) - memberCard.exp;
                            if (amountExp < maxExpCal)
                            {
                                maxExpCal = amountExp;
                            }
                            memberCard.exp += maxExpCal;
                            if (memberCard.exp >= memberCard.GetMaxExp(tableDataConstantValue.expCard))
                            {
                                int remaining = memberCard.exp - memberCard.GetMaxExp(tableDataConstantValue.expCard);
                                memberCard.level++;
                                // On reaching GetMaxLevel, exp is reset to 0; the next pass then
                                // sets amountExp to 0, which ends the loop.
                                if (memberCard.level < memberCard.GetMaxLevel)
                                {
                                    memberCard.exp = remaining;
                                }
                                else
                                {
                                    memberCard.exp = 0;
                                }
                            }
                            amountExp -= maxExpCal;
                        }
                        else
                        {
                            amountExp = 0;
                        }
                    }
                    // Only the first card in the player's list with this id receives the
                    // experience.
                    break;
                }
            }
        }

        SetDataClient<PlayerDataListMemberCard>("player_member_cards/API_Player_DataList_MemberCard", dataListPlayerMemberCard);

        return true;
    }
    #region LEVEL PLAYER
    /// <summary>
    /// Raises the player one level. The carried-over exp is kept, except at level 60 where exp is
    /// set to 0. Both maxEnergy and limitCard grow by 2, and the same record that was passed in is
    /// returned.
    /// </summary>
    private PlayerDataPlayer PlayerUpLevel(PlayerDataPlayer _dataPlayer, int _dis)
    {
        _dataPlayer.data.levelPlayer++;

        if (_dataPlayer.data.levelPlayer == 60)
        {
            _dataPlayer.data.currentExp = 0;
        }
        else
        {
            _dataPlayer.data.currentExp = _dis;
        }
        _dataPlayer.data.maxEnergy += 2;
        _dataPlayer.data.limitCard += 2;
        return _dataPlayer;
    }
    #endregion
    #endregion

    #region CHECK

    /// <summary>
    /// Tests whether the chosen team meets a challenge's entry condition; an empty condition id
    /// means there is no condition, and the team passes.
    /// </summary>
    private bool ActionCheckConditionChallenge(string _idPlayer, DataActionCheckConditionChallenge _data)
    {
        if (string.IsNullOrEmpty(_data.idConditionChallenge))
        {
            return true;
        }
        DataConditionChallenge dataCondition = new DataConditionChallenge();
        dataCondition = GetDataConditionChallenge(_data.idConditionChallenge);
        DataPlayerTeam team = new DataPlayerTeam();
        PlayerDataListTeam dataTeam = _GetDataTablePlayer<PlayerDataListTeam>("player_teams/API_Player_DataList_Team", _idPlayer);
        for (int i = 0; i < dataTeam.listData.Count; i++)
        {
            if (dataTeam.listData[i].idPlayerTeam == _data.idPlayerTeam)
            {
                team = dataTeam.listData[i];
                break;
            }
        }

        bool isCheck = true;
        // indexTypeChallenge picks the test; any value other than 1 to 5 leaves isCheck true, so
        // the team passes.
        switch (dataCondition.indexTypeChallenge)
        {
            case 1:// COLOR
                isCheck =  CheckConditionColorTeam(team, dataCondition.indexColorTeam, dataCondition.isSomeone);
                break;
            case 2:// CHARACTER
                isCheck = CheckConditionCharacter(team, dataCondition.listIdCharacter, dataCondition.isSomeone);
                break;
            case 3:// CARD
                isCheck = CheckConditionCard(team, dataCondition.listIdCard, dataCondition.isSomeone);
                break;
            case 4:// RARITY
                isCheck = CheckConditionRarity(team, dataCondition.indexRarity, dataCondition.isSomeone);
                break;
            case 5:// COSTUME
                isCheck = CheckConditionCostume(team, dataCondition.idCardCostume, dataCondition.isSomeone);
                break;
        }
        return isCheck;
    }

    /// <summary>
    /// All five checks share two modes. With _isSomeone, one matching card is enough and the loop
    /// returns true at the first match. Without it, every card must match and the first mismatch
    /// returns false. An empty team fails in the first mode and passes in the second, because count
    /// 0 equals Count 0.
    /// </summary>
    private bool CheckConditionColorTeam(DataPlayerTeam _team, int _index, bool _isSomeone)
    {
        int count = 0;
        for (int i = 0; i < _team.listPlayerMemberCard.Count; i++)
        {
            if (_team.listPlayerMemberCard[i].dataMemberCard.indexTypeColor != _index)
            {
                if (!_isSomeone)
                {
                    return false;
                }
            }
            else
            {
                if (_isSomeone)
                {
                    return true;
                }
                count++;
            }
        }
        if (!_isSomeone && ((_team.listPlayerMemberCard.Count == count)))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A card matches when its character id is in _listCharacter; an empty list matches no card.
    /// </summary>
    private bool CheckConditionCharacter(DataPlayerTeam _team, List<string> _listCharacter, bool _isSomeone)
    {
        int count = 0;
        for (int i = 0; i < _team.listPlayerMemberCard.Count; i++)
        {
            bool isCheck = false;
            for (int j = 0; j < _listCharacter.Count; j++)
            {
                if (_team.listPlayerMemberCard[i].GetDataCharacter.idCharacter == _listCharacter[j])
                {
                    isCheck = true;
                    break;
                }
            }
            if (!isCheck)
            {
                if (!_isSomeone)
                {
                    return false;
                }
            }
            else
            {
                if (_isSomeone)
                {
                    return true;
                }
                count++;
            }

        }
        if (!_isSomeone && ((_team.listPlayerMemberCard.Count == count)))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same as CheckConditionCharacter, but compares each card's member card id with the ids in
    /// _listCard.
    /// </summary>
    private bool CheckConditionCard(DataPlayerTeam _team, List<string> _listCard, bool _isSomeone)
    {
        int count = 0;
        for (int i = 0; i < _team.listPlayerMemberCard.Count; i++)
        {
            bool isCheck = false;
            for (int j = 0; j < _listCard.Count; j++)
            {
                if (_team.listPlayerMemberCard[i].dataMemberCard.idMemberCard == _listCard[j])
                {
                    isCheck = true;
                    break;
                }
            }
            if (!isCheck)
            {
                if (!_isSomeone)
                {
                    return false;
                }
            }
            else
            {
                if (_isSomeone)
                {
                    return true;
                }
                count++;
            }

        }
        if (!_isSomeone && ((_team.listPlayerMemberCard.Count == count)))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A card matches only when its rarity index equals _index exactly, not when it is higher.
    /// </summary>
    private bool CheckConditionRarity(DataPlayerTeam _team, int _index, bool _isSomeone)
    {
        int count = 0;
        for (int i = 0; i < _team.listPlayerMemberCard.Count; i++)
        {
            if (_team.listPlayerMemberCard[i].dataMemberCard.GetIndexRarity != _index)
            {
                if (!_isSomeone)
                {
                    return false;
                }
            }
            else
            {
                if (_isSomeone)
                {
                    return true;
                }
                count++;
            }
        }
        if (!_isSomeone && ((_team.listPlayerMemberCard.Count == count)))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Compares the costume id on each card's member card data with _idCardCostume by string
    /// equality.
    /// </summary>
    private bool CheckConditionCostume(DataPlayerTeam _team, string _idCardCostume, bool _isSomeone)
    {
        int count = 0;
        for (int i = 0; i < _team.listPlayerMemberCard.Count; i++)
        {
            if (_team.listPlayerMemberCard[i].dataMemberCard.dataCardCostume.idCardCostume != _idCardCostume)
            {
                if (!_isSomeone)
                {
                    return false;
                }
            }
            else
            {
                if (_isSomeone)
                {
                    return true;
                }
                count++;
            }
        }
        if (!_isSomeone && ((_team.listPlayerMemberCard.Count == count)))
        {
            return true;
        }
        return false;
    }
    #endregion

    #region USE ENERGY
    /// <summary>
    /// Deducts the song level's energy cost. When energy is short it returns false and saves
    /// nothing. Energy equal to the cost is enough and leaves 0.
    /// </summary>
    private bool ActionUseEnergyPlay(string _idPlayer, DataActionUseEnergyPlay _data)
    {
        PlayerDataPlayer dataPlayer = _GetDataTablePlayer<PlayerDataPlayer>("players/API_Player_Data_Player", _idPlayer);
        DataSongLevel dataSongLevel = GetDataSongLevel(_data.idSongLevel);
        if (dataPlayer.data.currentEnergy < dataSongLevel.energyLevel)
        {
            return false;
        }
        dataPlayer.data.currentEnergy -= dataSongLevel.energyLevel;
        SetDataClient<PlayerDataPlayer>("players/API_Player_Data_Player", dataPlayer);
        return true;
    }
    #endregion

    #region DAILY QUEST
    /// <summary>
    /// Adds progress to daily quests; listPointQuest is kept in step with listQuest, so position i
    /// holds the progress of quest i.
    /// </summary>
    private bool ActionAddPointDailyQuest(string _idPlayer, DataActionAddPointDailyQuest _data)
    {
        PlayerDataDailyQuest dataPlayer = _GetDataTablePlayer<PlayerDataDailyQuest>("player_daily_quests/API_Player_Data_DailyQuest", _idPlayer);

        for (int i = 0; i < dataPlayer.data.listQuest.Count; i++)
        {
            for (int j = 0; j < _data.listData.Count; j++)
            {
                if (dataPlayer.data.listQuest[i].idQuest == _data.listData[j].idQuest)
                {
                    dataPlayer.data.listPointQuest[i] += _data.listData[j].pointQuest;
                    // Progress is capped at the quest's own pointQuest target. Example: target 5,
                    // progress 4, plus 3 gives 7, which is stored as 5.
                    if (dataPlayer.data.listPointQuest[i] > dataPlayer.data.listQuest[i].pointQuest)
                    {
                        dataPlayer.data.listPointQuest[i] = dataPlayer.data.listQuest[i].pointQuest;
                    }
                    // Only the first request entry for a quest is applied; later duplicates for
                    // that quest in the same request are ignored.
                    break;
                }
            }
        }

        SetDataClient<PlayerDataDailyQuest>("player_daily_quests/API_Player_Data_DailyQuest", dataPlayer);

        return true;
    }
    #endregion

    #region DATA ITEM RESOURCE
    /// <summary>
    /// Charges a deal's price: price type 1 takes coins, type 2 takes diamonds, and any other type
    /// charges nothing. It returns the record it was given.
    /// </summary>
    private PlayerDataPlayer CheckRemoveResourcePlayer(PlayerDataPlayer _dataPlayer, DataItemDeal _dataItemDeal)
    {
        if (_dataItemDeal.GetIndexTypePrice == 1)// GET COIN
        {
            _dataPlayer.data.coin -= (int)_dataItemDeal.GetPrice;
        }
        else if (_dataItemDeal.GetIndexTypePrice == 2)// GET DIAMOND
        {
            _dataPlayer.data.diamond -= (int)_dataItemDeal.GetPrice;
        }
        return _dataPlayer;
    }

    #region BUY ITEM
    /// <summary>
    /// Buys a diamond deal: it finds the deal by id in the diamond deal table, charges its price
    /// and adds its amount to the player's diamonds. An unmatched id falls back to a new
    /// DataItemDeal.
    /// </summary>
    private bool ActionBuyDiamond(string _idPlayer, DataActionBuyItem _data)
    {
        PlayerDataPlayer dataPlayer = _GetDataTablePlayer<PlayerDataPlayer>("players/API_Player_Data_Player", _idPlayer);

        DataListItemDeal dataListItemDeal = _GetDataTable<DataListItemDeal>("item_deals/API_DataList_ItemDeal_Diamond");
        DataItemDeal dataItemDeal = new DataItemDeal();
        for (int i = 0; i < dataListItemDeal.listData.Count; i++)
        {
            if (dataListItemDeal.listData[i].idItemDeal == _data.idItemDeal)
            {
                dataItemDeal = dataListItemDeal.listData[i];
                break;
            }
        }
        dataPlayer = CheckRemoveResourcePlayer(dataPlayer, dataItemDeal);
        // The amount is credited after the price is charged, both on the same record, which is
        // then saved once.
        dataPlayer.data.diamond += dataItemDeal.amount;

        SetDataClient<PlayerDataPlayer>("players/API_Player_Data_Player", dataPlayer);
        return true;
    }

    /// <summary>
    /// Same flow as ActionBuyDiamond but uses the coin deal table and adds to coins; a coin-priced
    /// coin deal debits and credits the same field.
    /// </summary>
    private bool ActionBuyCoin(string _idPlayer, DataActionBuyItem _data)
    {
        PlayerDataPlayer dataPlayer = _GetDataTablePlayer<PlayerDataPlayer>("players/API_Player_Data_Player", _idPlayer);

        DataListItemDeal dataListItemDeal = _GetDataTable<DataListItemDeal>("item_deals/API_DataList_ItemDeal_Coin");
        DataItemDeal dataItemDeal = new DataItemDeal();
        for (int i = 0; i < dataListItemDeal.listData.Count; i++)
        {
            if (dataListItemDeal.listData[i].idItemDeal == _data.idItemDeal)
            {
                dataItemDeal = dataListItemDeal.listData[i];
                break;
            }
        }
        dataPlayer = CheckRemoveResourcePlayer(dataPlayer, dataItemDeal);
        dataPlayer.data.coin += dataItemDeal.amount;

        SetDataClient<PlayerDataPlayer>("players/API_Player_Data_Player", dataPlayer);
        return true;
    }

    /// <summary>
    /// Buys a stackable energy item: the charged player record is saved first, then AddItem merges
    /// the item into the player's energy item list and that list is saved.
    /// </summary>
    private bool ActionBuyEnergy(string _idPlayer, DataActionBuyItem _data)
    {
        PlayerDataPlayer dataPlayer = _GetDataTablePlayer<PlayerDataPlayer>("players/API_Player_Data_Player", _idPlayer);
        PlayerDataListItem dataPlayerItem = _GetDataTablePlayer<PlayerDataListItem>("player_items/API_Player_DataList_Item_Energy", _idPlayer);
        DataListItemDeal dataListItemDeal = _GetDataTable<DataListItemDeal>("item_deals/API_DataList_ItemDeal_Energy");
        DataItemDeal dataItemDeal = new DataItemDeal();
        for (int i = 0; i < dataListItemDeal.listData.Count; i++)
        {
            if (dataListItemDeal.listData[i].idItemDeal == _data.idItemDeal)
            {
                dataItemDeal = dataListItemDeal.listData[i];
                break;
            }
        }
        dataPlayer = CheckRemoveResourcePlayer(dataPlayer, dataItemDeal);
        SetDataClient<PlayerDataPlayer>("players/API_Player_Data_Player", dataPlayer);

        dataPlayerItem = AddItem(dataPlayerItem, dataItemDeal.dataItem, dataItemDeal.amount, _idPlayer);
        SetDataClient<PlayerDataListItem>("player_items/API_Player_DataList_Item_Energy", dataPlayerItem);
        return true;
    }

    /// <summary>
    /// Same flow as ActionBuyEnergy for coupon items, reading and writing the coupon deal and item
    /// tables.
    /// </summary>
    private bool ActionBuyCupon(string _idPlayer, DataActionBuyItem _data)
    {
        PlayerDataPlayer dataPlayer = _GetDataTablePlayer<PlayerDataPlayer>("players/API_Player_Data_Player", _idPlayer);
        PlayerDataListItem dataPlayerItem = _GetDataTablePlayer<PlayerDataListItem>("player_items/API_Player_DataList_Item_Coupon", _idPlayer);
        DataListItemDeal dataListItemDeal = _GetDataTable<DataListItemDeal>("item_deals/API_DataList_ItemDeal_Coupon");
        DataItemDeal dataItemDeal = new DataItemDeal();
        for (int i = 0; i < dataListItemDeal.listData.Count; i++)
        {
            if (dataListItemDeal.listData[i].idItemDeal == _data.idItemDeal)
            {
                dataItemDeal = dataListItemDeal.listData[i];
                break;
            }
        }
        dataPlayer = CheckRemoveResourcePlayer(dataPlayer, dataItemDeal);
        SetDataClient<PlayerDataPlayer>("players/API_Player_Data_Player", dataPlayer);

        dataPlayerItem = AddItem(dataPlayerItem, dataItemDeal.dataItem, dataItemDeal.amount, _idPlayer);
        SetDataClient<PlayerDataListItem>("player_items/API_Player_DataList_Item_Coupon", dataPlayerItem);
        return true;
    }

    /// <summary>
    /// Buys a background: the price is charged and saved as in the other purchases, but the item
    /// goes through AddUnlockItem into the player's background list.
    /// </summary>
    private bool ActionBuyBackgroundLobby(string _idPlayer, DataActionBuyItem _data)
    {
        PlayerDataPlayer dataPlayer = _GetDataTablePlayer<PlayerDataPlayer>("players/API_Player_Data_Player", _idPlayer);
        PlayerDataListItem dataPlayerItem = _GetDataTablePlayer<PlayerDataListItem>("player_items/API_Player_DataList_Item_Background", _idPlayer);
        DataListItemDeal dataListItemDeal = _GetDataTable<DataListItemDeal>("item_deals/API_DataList_ItemDeal_Background");
        DataItemDeal dataItemDeal = new DataItemDeal();
        for (int i = 0; i < dataListItemDeal.listData.Count; i++)
        {
            if (dataListItemDeal.listData[i].idItemDeal == _data.idItemDeal)
            {
                dataItemDeal = dataListItemDeal.listData[i];
                break;
            }
        }
        dataPlayer = CheckRemoveResourcePlayer(dataPlayer, dataItemDeal);
        SetDataClient<PlayerDataPlayer>("players/API_Player_Data_Player", dataPlayer);

        dataPlayerItem = AddUnlockItem(dataPlayerItem, dataItemDeal.dataItem, dataItemDeal.amount, _idPlayer);
        SetDataClient<PlayerDataListItem>("player_items/API_Player_DataList_Item_Background", dataPlayerItem);
        return true;
    }
    /// <summary>
    /// Same as ActionBuyBackgroundLobby for stage plays, using the stage-play deal and item tables.
    /// </summary>
    private bool ActionBuyStagePlay(string _idPlayer, DataActionBuyItem _data)
    {
        PlayerDataPlayer dataPlayer = _GetDataTablePlayer<PlayerDataPlayer>("players/API_Player_Data_Player", _idPlayer);
        PlayerDataListItem dataPlayerItem = _GetDataTablePlayer<PlayerDataListItem>("player_items/API_Player_DataList_Item_StagePlay", _idPlayer);
        DataListItemDeal dataListItemDeal = _GetDataTable<DataListItemDeal>("item_deals/API_DataList_ItemDeal_StagePlay");
        DataItemDeal dataItemDeal = new DataItemDeal();
        for (int i = 0; i < dataListItemDeal.listData.Count; i++)
        {
            if (dataListItemDeal.listData[i].idItemDeal == _data.idItemDeal)
            {
                dataItemDeal = dataListItemDeal.listData[i];
                break;
            }
        }
        dataPlayer = CheckRemoveResourcePlayer(dataPlayer, dataItemDeal);
        SetDataClient<PlayerDataPlayer>("players/API_Player_Data_Player", dataPlayer);

        dataPlayerItem = AddUnlockItem(dataPlayerItem, dataItemDeal.dataItem, dataItemDeal.amount, _idPlayer);
        SetDataClient<PlayerDataListItem>("player_items/API_Player_DataList_Item_StagePlay", dataPlayerItem);
        return true;
    }
    /// <summary>
    /// Same as ActionBuyBackgroundLobby for dubs, using the dub deal and item tables.
    /// </summary>
    private bool ActionBuyDub(string _idPlayer, DataActionBuyItem _data)
    {
        PlayerDataPlayer dataPlayer = _GetDataTablePlayer<PlayerDataPlayer>("players/API_Player_Data_Player", _idPlayer);
        PlayerDataListItem dataPlayerItem = _GetDataTablePlayer<PlayerDataListItem>("player_items/API_Player_DataList_Item_Dub", _idPlayer);
        DataListItemDeal dataListItemDeal = _GetDataTable<DataListItemDeal>("item_deals/API_DataList_ItemDeal_Dub");
        DataItemDeal dataItemDeal = new DataItemDeal();
        for (int i = 0; i < dataListItemDeal.listData.Count; i++)
        {
            if (dataListItemDeal.listData[i].idItemDeal == _data.idItemDeal)
            {
                dataItemDeal = dataListItemDeal.listData[i];
                break;
            }
        }
        dataPlayer = CheckRemoveResourcePlayer(dataPlayer, dataItemDeal);
        SetDataClient<PlayerDataPlayer>("players/API_Player_Data_Player", dataPlayer);

        dataPlayerItem = AddUnlockItem(dataPlayerItem, dataItemDeal.dataItem, dataItemDeal.amount, _idPlayer);
        SetDataClient<PlayerDataListItem>("player_items/API_Player_DataList_Item_Dub", dataPlayerItem);
        return true;
    }

    /// <summary>
    /// For each claimed gift, the reward is granted first, then the stored gift with that id is
    /// removed.
    /// </summary>
    private bool ActionGiftGetItem(string _idPlayer, DataActionGiftGetItem _data)
    {
        PlayerDataListGift dataGift = _GetDataTablePlayer<PlayerDataListGift>("player_gifts/API_Player_DataList_Gift", _idPlayer);
        for(int i = 0; i < _data.listIdPlayerGift.Count; i++)
        {
            DataPlayerGift giftData = new DataPlayerGift();
            // The gift is fetched by id through GetPlayerDataGift rather than taken from dataGift,
            // so the reward comes from that lookup.
            giftData = GetPlayerDataGift(_data.listIdPlayerGift[i]);

            // The reward item's type index decides which grant handler runs; see CheckAddItem.
            CheckAddItem(_idPlayer, giftData.dataItemReward.dataItem.indexType, giftData.dataItemReward.dataItem, giftData.dataItemReward.amount);

            for (int j = 0; j < dataGift.listData.Count; j++)
            {
                if(dataGift.listData[j].idPlayerGift == _data.listIdPlayerGift[i])
                {
                    dataGift.listData.RemoveAt(j);
                    break;
                }
            }
        }

        // The gift list is saved once, after every listed gift has been processed; an id with no
        // stored gift removes nothing.
        SetDataClient<PlayerDataListGift>("player_gifts/API_Player_DataList_Gift", dataGift);
        return true;
    }

    /// <summary>
    /// Sends a granted item to the handler for its type index: 1 coin, 2 diamond, 3 energy, 4
    /// coupon, 5 evolution, 15 ticket, 6 card, 8 voice, 9 emotion, 10 background, 12 stage play, 13
    /// victory pose and 14 dub. Any other index, such as 7 or 11, grants nothing.
    /// </summary>
    private void CheckAddItem(string _idPlayer, int _indexType, DataItem _item, int _amount)
    {
        if (_indexType == 1)
        {
            AddItemCoinPlayer(_item, _amount, _idPlayer);
        }
        else if (_indexType == 2)
        {
            AddItemDiamondPlayer(_item, _amount, _idPlayer);
        }
        else if (_indexType == 3)
        {
            AddItemEnergyPlayer(_item, _amount, _idPlayer);
        }
        else if (_indexType == 4)
        {
            AddItemCouponPlayer(_item, _amount, _idPlayer);
        }
        else if (_indexType == 5)
        {
            AddItemEvolutionPlayer(_item, _amount, _idPlayer);
        }
        else if(_indexType == 15)
        {
            AddItemTicketPlayer(_item, _amount, _idPlayer);
        }
        else if (_indexType == 6)
        {
            AddItemCardPlayer(_item, _amount, _idPlayer);
        }
        else if (_indexType == 8)
        {
            AddItemVoicePlayer(_item, _amount, _idPlayer);
        }
        else if (_indexType == 9)
        {
            AddItemEmotionPlayer(_item, _amount, _idPlayer);
        }
        else if (_indexType == 10)
        {
            AddItemBackgroundPlayer(_item, _amount, _idPlayer);
        }
        else if (_indexType == 12)// STAGE PLAY
        {
            AddItemStagePlayPlayer(_item, _amount, _idPlayer);
        }
        else if (_indexType == 13)// VICTORY POSE
        {
            AddItemVictoryPosePlayer(_item, _amount, _idPlayer);
        }
        else if (_indexType == 14)// DUB
        {
            AddItemDubPlayer(_item, _amount, _idPlayer);
        }
    }

    /// <summary>
    /// Adds _amount to the entry whose item id matches, or adds a new entry when none does, and
    /// returns the same list it was given.
    /// </summary>
    private DataAPI.PlayerDataListItem AddItem(PlayerDataListItem _dataList, DataItem _item, int _amount, string _idPlayer)
    {
        bool isChange = false;
        for (int i = 0; i < _dataList.listData.Count; i++)
        {
            if (_dataList.listData[i].dataItem.idItem == _item.idItem)
            {
                _dataList.listData[i].amountItem += _amount;
                isChange = true;
                break;
            }
        }
        if (!isChange)
        {
            DataPlayerItem dataItem = new DataPlayerItem();
            // New entry id: the player id followed by a random number from 1 to 9998.
            dataItem.idPlayerItem = _idPlayer + UnityEngine.Random.Range(1, 9999);
            dataItem.dataItem = _item;
            dataItem.amountItem = _amount;
            _dataList.listData.Add(dataItem);
        }
        return _dataList;
    }
    #endregion
    #endregion

    #endregion
}
