/*
 * Song entry that renders one Data record: name, energy cost, selected difficulty, rating icons,
 * one star row per difficulty, colour markers and item drops. Init must be called first; it stores
 * the Data and runs each setup method once. These only read the Data, apart from CheckLevelSelect
 * copying LevelSelect into indexLevelSelect. Difficulty buttons raise their events with a fixed
 * level 0–4 and the song id, while the live, achievement and ranking buttons pass that stored
 * level.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Events;

public class UI_Music : UIBase
{
	[Serializable]
	public class Data{
		public string IdMusic;
		public string NameMusic;
		public int Score;
		public int Combo;
		public int Clear;
        public int StarEasy;
        public int StarNormal;
        public int StarHard;
        public int StarExpert;
		public int LevelSelect;
		public float Red;
		public float Green;
		public float Blue;
		public float MaxNote;
		public bool isUnlockExpert;
		public bool isUnlockMV;
		public bool is2Donly;
		public List<ItemPrefab.Data> listSpItemDrop;
		public int EnergyUse;

		public Data(){
			IdMusic = "";
			NameMusic = "";
			// -1 in Score, Combo and Clear means no rating yet; the CheckRatingLevel methods show
			// text instead of an image for it.
			Score = -1;
			Combo = -1;
			Clear = -1;
			StarEasy = 0;
			StarNormal = 0;
			StarHard = 0;
			StarExpert = 0;
			LevelSelect = 0;
			Red = 0;
			Green = 0;
			Blue = 0;
			MaxNote = 0;
			listSpItemDrop = new List<ItemPrefab.Data>();
			EnergyUse = 0;
			isUnlockExpert = false;
			isUnlockMV = false;
			is2Donly = false;
		}
	}
	public Data data;

	public Text TxtNameMusic;
	public GameObject objTxtScore, objTxtCombo, objTxtClear;
    public List<Image> listImageScore, listImageCombo, listImageClear;
    public List<Image> listStarEasy, listStarNormal, listStarHard, listStarExpert;
    public List<ItemPrefab> listImgItemDrop;
    public Sprite SpDefault, SpEasyBtn, SpNormalBtn, SpHardBtn, SpExpertBtn, SpMvBtn;
	public Button BtnEasy, BtnNormal, BtnHard, BtnExpert, BtnMv;
	public GameObject obj2D_only;
    public Text TxtEnergyUse;
    public Image ImgBlue, ImgGreen, ImgRed;
	public Button BtnAchievement;
	public Button btnRanking;

	/// <summary>
	/// Copied from Data.LevelSelect in CheckLevelSelect and passed by the live, achievement and
	/// ranking events.
	/// </summary>
	private int indexLevelSelect;
	private float perRed;
	private float perGreen;
	[Serializable]
	public class EventClickLevel : UnityEvent<int, string> { }
	public EventClickLevel OnClickEasy, OnClickNormal, OnClickHard, OnClickExpert, OnClickMV, OnClickLive, OnClickAchievement,OnClickRanking;

	private void Start() {
	}

	private void Update() {
	}

	public void Init(Data _data) {
		data = _data;
		TxtNameMusic.text = data.NameMusic;
		TxtEnergyUse.text = data.EnergyUse.ToString();
		CheckLevelSelect();
		CheckRatingLevelScore();
		CheckRatingLevelCombo();
		CheckRatingLevelClear();
		CheckEasyStar();
		CheckNormalStar();
		CheckHardStar();
		CheckExpertStar();
		CheckRGB();
		SetItemDrop();

		// The Expert and MV buttons and the 2D-only marker follow the flags after CheckLevelSelect
		// has set their sprites.
		BtnExpert.gameObject.SetActive(data.isUnlockExpert);
		BtnMv.gameObject.SetActive(data.isUnlockMV);
		obj2D_only.SetActive(data.is2Donly);
	}

	/// <summary>
	/// Each prefab with a matching drop entry is shown and initialised; extra prefabs are hidden
	/// and extra entries ignored, e.g. 2 entries and 4 prefabs leave prefabs 2–3 hidden.
	/// </summary>
	void SetItemDrop(){
		for (int i = 0; i < listImgItemDrop.Count; i++)
		{
			if (i < data.listSpItemDrop.Count)
			{
				listImgItemDrop[i].gameObject.SetActive(true);
				listImgItemDrop[i].Init(data.listSpItemDrop[i]);
				
			}else{
				listImgItemDrop[i].gameObject.SetActive(false);
			}
		}
	}
	/// <summary>
	/// Every button is reset to the default sprite and achievement and ranking are shown first, so
	/// only the selected level ends up highlighted; e.g. LevelSelect 2 gives only Hard its sprite.
	/// </summary>
	private void CheckLevelSelect(){
		indexLevelSelect = data.LevelSelect;
		BtnEasy.GetComponent<Image>().sprite = SpDefault;
		BtnNormal.GetComponent<Image>().sprite = SpDefault;
		BtnHard.GetComponent<Image>().sprite = SpDefault;
		BtnExpert.GetComponent<Image>().sprite = SpDefault;
		BtnMv.GetComponent<Image>().sprite = SpDefault;
		BtnAchievement.gameObject.SetActive(true);
		btnRanking.gameObject.SetActive(true);
		if (data.LevelSelect == 0){
			BtnEasy.GetComponent<Image>().sprite = SpEasyBtn;
			
		}else if (data.LevelSelect == 1){
			BtnNormal.GetComponent<Image>().sprite = SpNormalBtn;
			
		}else if (data.LevelSelect == 2){
			BtnHard.GetComponent<Image>().sprite = SpHardBtn;
		
		}else if (data.LevelSelect == 3){
			BtnExpert.GetComponent<Image>().sprite = SpExpertBtn;
			
		}else if (data.LevelSelect == 4){
			// Level 4 highlights MV and hides achievement and ranking; a value outside 0–4 leaves
			// every button on the default sprite.
			BtnAchievement.gameObject.SetActive(false);
			btnRanking.gameObject.SetActive(false);
			BtnMv.GetComponent<Image>().sprite = SpMvBtn;
			
		}
	}
	private void CheckRGB(){
		
		// Each colour marker shows only for a value above zero; Red 0.5, Green 0 and Blue 0 show
		// only the red one.
		ImgRed.gameObject.SetActive(data.Red > 0);
		ImgBlue.gameObject.SetActive(data.Blue > 0);
		ImgGreen.gameObject.SetActive(data.Green > 0);
    }
	/// <summary>
	/// The first StarEasy images light up: 3 stars with five images shows images 0–2, and a count
	/// above the list size lights all of them; the other difficulty rows work the same way.
	/// </summary>
	private void CheckEasyStar() {
		for (int i = 0; i < listStarEasy.Count; i++)
		{
			if (i < data.StarEasy) {
				listStarEasy[i].gameObject.SetActive(true);
			}else {
				listStarEasy[i].gameObject.SetActive(false);
            }
		}
	}
	private void CheckNormalStar() {
		for (int i = 0; i < listStarNormal.Count; i++)
		{
			if (i < data.StarNormal) {
				listStarNormal[i].gameObject.SetActive(true);
			}
			else {
				listStarNormal[i].gameObject.SetActive(false);
			}
		}
	}
	private void CheckHardStar() {
		for (int i = 0; i < listStarHard.Count; i++)
		{
			if (i < data.StarHard)
			{
				listStarHard[i].gameObject.SetActive(true);
			}
			else {
				listStarHard[i].gameObject.SetActive(false);
			}
		}
	}

	private void CheckExpertStar() {
		for (int i = 0; i < listStarExpert.Count; i++)
		{
			if (i < data.StarExpert)
			{
				listStarExpert[i].gameObject.SetActive(true);
			}
			else {
				listStarExpert[i].gameObject.SetActive(false);
			}
		}
	}
	/// <summary>
	/// Score -1 shows the text object; any other value indexes listImageScore directly, so it must
	/// lie between 0 and the list count minus one.
	/// </summary>
	private void CheckRatingLevelScore() {
		objTxtScore.gameObject.SetActive(false);
		for (int i = 0; i < listImageScore.Count; i++)
		{
			listImageScore[i].gameObject.SetActive(false);
		}
		if (data.Score == -1)
		{
			objTxtScore.gameObject.SetActive(true);
		}
		else {
			listImageScore[data.Score].gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Same rule as score: -1 shows text, otherwise Combo indexes listImageCombo.
	/// </summary>
	private void CheckRatingLevelCombo() {
		objTxtCombo.gameObject.SetActive(false);
		for (int i = 0; i < listImageCombo.Count; i++)
		{
			listImageCombo[i].gameObject.SetActive(false);
		}
		if (data.Combo == -1)
		{
			objTxtCombo.gameObject.SetActive(true);
		}
		else {
			listImageCombo[data.Combo].gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Same rule for Clear against listImageClear.
	/// </summary>
	private void CheckRatingLevelClear() {
        objTxtClear.gameObject.SetActive(false);
        for (int i = 0; i < listImageClear.Count; i++)
        {
			listImageClear[i].gameObject.SetActive(false);
		}
		if (data.Clear == -1)
		{
			objTxtClear.gameObject.SetActive(true);
		}
		else {
			listImageClear[data.Clear].gameObject.SetActive(true);
		}
	}


	/// <summary>
	/// These fixed indexes 0–4 match the LevelSelect values that CheckLevelSelect highlights.
	/// </summary>
	public void OnClickEasyDown() {
		OnClickEasy.Invoke(0,data.IdMusic);
	}
	public void OnClickNormalDown() {
		OnClickNormal.Invoke(1,data.IdMusic);
	}
	public void OnClickHardDown() {
		OnClickHard.Invoke(2,data.IdMusic);
	}
	public void OnClickExpertDown() {
		OnClickExpert.Invoke(3,data.IdMusic);
	}
	public void OnClickMVDown() {
		OnClickMV.Invoke(4,data.IdMusic);
	}
	/// <summary>
	/// Sends the level stored at Init, not the last difficulty pressed, since no handler here
	/// changes indexLevelSelect.
	/// </summary>
	public void OnclickLiveDown() {
		OnClickLive.Invoke(indexLevelSelect,data.IdMusic);
	}
	public void OnClickAmDown() {
		
		OnClickAchievement.Invoke(indexLevelSelect,data.IdMusic);
	}
	public void HandleOnClickRanking() {
		OnClickRanking.Invoke(indexLevelSelect,data.IdMusic);
	}
}
