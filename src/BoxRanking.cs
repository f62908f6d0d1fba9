/*
 * Fills one leaderboard row from a Data record. Init writes the rank, level, score, player name
 * and album name into text fields and picks a level-frame sprite and a rank-colour sprite. It then
 * hands HandleTexture2D to the record's profile-image helper, so the picture appears only once a
 * texture is delivered.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class BoxRanking : UIBase
{
    [Serializable]
    public class Data
    {
        public UIBase.HelperTexture2D _imgProfile;
        public Int32 _level;
        public Int32 _score;
        public Int32 _ranking;
        public String _name;
        public String _nameAlbum;

        public Data()
        {
            _imgProfile = new UIBase.HelperTexture2D();
            _level = 0;
            _score = 0;
            _ranking = 0;
            _name = "";
            _nameAlbum = "";
        }
    }

    public List<Sprite> frameRating;
    public Image imgrating;

    public List<Sprite> colorRank;
    public Image imgRank;
    public RawImage profile;
    public Text txtlevel;
    public Text txtname;
    public Text txtScore;
    public Text txtNameAlbum;
    public Text txtRanking;

    private Int32 _frameRating;

    #region Data
    public Data data = null;
    #endregion
    /// <summary>
    /// Rebinds the row to _data on each call. The record's fields must be non-null, frameRating
    /// needs six sprites and colorRank needs four.
    /// </summary>
    public void Init(Data _data)
    {
        data = _data;
        // "N0" adds the current culture's group separators with no decimals, so 12345 shows as
        // "12,345" in an English culture.
        txtRanking.text = data._ranking.ToString("N0");
        txtlevel.text = data._level.ToString();
        txtScore.text = data._score.ToString("N0");
        txtname.text = data._name;
        txtNameAlbum.text = data._nameAlbum;

        // The frame number is the level divided by ten, rounded up. Level 25 gives 2 + 1 = 3 and
        // sprite index 2, while level 20 gives exactly 2 and index 1.
        if (data._level % 10 >= 1)
        {
            _frameRating = Mathf.FloorToInt(data._level / 10) + 1;
        }
        else
        {
            _frameRating = Mathf.FloorToInt(data._level / 10);
        }
        // Kept hidden until HandleTexture2D runs, so a reused row never shows the previous
        // record's picture.
        profile.gameObject.SetActive(false);
        data._imgProfile.SetActionTexture2D = HandleTexture2D;
        // Level 0 hides the frame. Any frame number of 6 or more, such as the 6 from level 55,
        // uses the last sprite at index 5.
        if (_frameRating == 0)
        {
            imgrating.gameObject.SetActive(false);
        }
        else if (_frameRating < 6)
        {
            imgrating.gameObject.SetActive(true);
            imgrating.sprite = frameRating[(_frameRating - 1)];
        }
        else
        {
            imgrating.gameObject.SetActive(true);
            imgrating.sprite = frameRating[5];
        }
        // Ranks 1 to 3 get their own colour and every other rank gets index 3.
        if (data._ranking >= 1 && data._ranking < 4)
        {
            imgRank.gameObject.SetActive(true);
            imgRank.sprite = colorRank[(data._ranking - 1)];
        }
        else
        {
            imgRank.gameObject.SetActive(true);
            imgRank.sprite = colorRank[(3)];
        }
    }

    /// <summary>
    /// Callback registered with the profile-image helper; it puts the received texture on the row
    /// and shows it.
    /// </summary>
    public void HandleTexture2D(Texture2D _texture)
    {
        profile.texture = _texture;
        profile.gameObject.SetActive(true);
    }
}
