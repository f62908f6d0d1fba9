/*
 * Tracks a player's state during one song: hit points, running score, combo and best combo, rank,
 * per-judgment tallies, per-color scores and the festival gauge. Init sets the caps and thresholds
 * first. Then, for each judged note, the caller uses Score for points and combo, TotalScore or the
 * AddScoreData methods for tallies, HealthPlayerDamage or HealthPlayerHeal for hit points, and
 * FestivalAdd for festival notes. Totals accumulate in scoreAllGamePlay, while display updates go
 * out through uiPageGamePlay and the five judgment labels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static CheckScore;
using static PatternNote.DataNote;

public class GamePlayScore : MonoBehaviour
{
	public UIPageGamePlay uiPageGamePlay;
	public CheckSkillPassive checkSkillPassive;

	public GameObject pauseText;

	public int hpCurrentPlayer;
	public int scorePlayer;
	public int comboScore;
	/// <summary>
	/// Counts misses since the last "wrong" sound and is reset to zero each time that sound plays.
	/// </summary>
	private int missScore = 0;
	/// <summary>
	/// Counts hits since the last "combo" sound and is reset each time that sound plays; a miss
	/// does not reset it.
	/// </summary>
	private int comboHitNote = 0;
	public int Coins = 0;

	public float maxHpPlayer;
	/// <summary>
	/// Score thresholds for ranks C, B, A and S, compared against the integer score in
	/// CheckRankScore. The check runs from S down, so a score that meets several thresholds gets
	/// the highest rank.
	/// </summary>
	public float cRank;
	public float bRank;
	public float aRank;
	public float sRank;


	private float fillAmount = 0f;

	/// <summary>
	/// Best combo reached so far. Nothing here lowers it, and Init does not reset it.
	/// </summary>
	private int maxCombo;


	public int leaderSkillActive;
	public int leaderSkillCurrent;

	[Header("Text Score")]
	public Text totalFantasticText;
	public Text totalPerfectText;
	public Text totalGreatText;
	public Text totalGoodText;
	public Text totalMissText;
	int totalFantastic = 0;
	int totalPerfect = 0;
	int totalGreat = 0;
	int totalGood = 0;
	int totalMiss = 0;

	int redP = 0;
	int greenP = 0;
	int blueP = 0;

	public float maxScore = 100000f;
	/// <summary>
	/// Note count that counts as a full combo; it is also the divisor that sets how often the combo
	/// and miss sounds play.
	/// </summary>
	public int fullCombo;

	//music score
	//fantastic, perfect, great, good, miss, combo, redScore, greenScore, blueScore, TotalScore , rank
	[System.Serializable]
	public class DataScorePlay
	{
		public int fantastic;
		public int perfect;
		public int great;
		public int good;
		public int miss;
		public int combo;
		public int redScore;
		public int greenScore;
		public int blueScore;
		public int TotalScore;
		public int rankScore;

		public int redTapScore;
		public int blueSwipeScore;
		public int greenHoldScore;
		public int dualScore;

		public int festivalNote;
		public int festivalActive;

		public DataScorePlay()
		{
			this.fantastic = 0;
			this.perfect = 0;
			this.great = 0;
			this.good = 0;
			this.miss = 0;
			this.combo = 0;
			this.redScore = 0;
			this.greenScore = 0;
			this.blueScore = 0;
			this.TotalScore = 1;
			this.rankScore = 0;
			this.redTapScore = 0;
			this.blueScore = 0;
			this.greenHoldScore = 0;
			this.dualScore = 0;
			this.festivalNote = 0;
			this.festivalActive = 0;
		}


	}
	/// <summary>
	/// Totals for the whole play. Every counter method below writes into it, and it is neither
	/// created nor reset here.
	/// </summary>
	public DataScorePlay scoreAllGamePlay;
	public int rankScorePlayer;

	/// <summary>
	/// Only its Count is read: one entry is added per festival note gathered while the festival is
	/// inactive.
	/// </summary>
	public List<int> listFestival;

	private bool isLeaderActive = false;
	public  bool isFestivalActive = false;
	private float skillLeaderActiveTime;
	private float skillLeaderPlayerActive;

	public TestScript testScript;

  public Animator animHpBar;

  /// <summary>
  /// Invoked with true by SendFullCombo when it is not null.
  /// </summary>
  public Action<bool> actionFullCombo;

	/// <summary>
	/// Call before play begins. It fills HP, stores the score cap, full-combo count, rank
	/// thresholds and color powers, hands the powers to checkSkillPassive, and resets Coins.
	/// Judgment counters, combos and totals are left as they are.
	/// </summary>
	public void Init(int _maxHp, int _maxScore, int _centerSkillActive, int _maxCombo, float _cRank,
		float _bRank, float _aRank, float _sRank, int _redP, int _greenP, int _blueP)
	{
		this.maxHpPlayer = _maxHp;
		this.hpCurrentPlayer = _maxHp;
		this.maxScore = _maxScore;
		this.fullCombo = _maxCombo;
		this.cRank = _cRank;
		this.bRank = _bRank;
		this.aRank = _aRank;
		this.sRank = _sRank;
		this.redP = _redP;
		this.greenP = _greenP;
		this.blueP = _blueP;
		this.leaderSkillActive = _centerSkillActive;
		checkSkillPassive.Init(_redP, _greenP, _blueP);
		this.Coins = 0;


	}

	//hp stuffs
	public void HealthPlayerDamage(float _damage, int _combo)
	{
		// Damage is rounded up, so 0.1 still costs one point. HP is not clamped at zero here.
		hpCurrentPlayer -= Mathf.CeilToInt(_damage);
		// The caller supplies the combo value that applies after the miss.
		this.comboScore = _combo;
		//score
		this.totalMiss++;
    animHpBar.Play("AnimHpMiss");
    SoundControlScript.PlaySound("missNote", false);


    missScore++;
		// With fullCombo 200 the threshold is 10, so the wrong sound plays on every tenth miss.
		// Below 20 notes, integer division gives 0 and it plays on every miss.
		if(missScore >= fullCombo / 20)
		{
			SoundControlScript.PlaySound("wrong", false);
			missScore = 0;
		}
		this.scoreAllGamePlay.miss++;
		uiPageGamePlay.CurrentHp(hpCurrentPlayer);
		SetScoreText();
	}

	public void HealthPlayerHeal(float _heal)
	{
		// Already at full: nothing changes, not even the display.
		if (hpCurrentPlayer >= maxHpPlayer)
			return;
		hpCurrentPlayer += Mathf.CeilToInt(_heal);
		// Overflow is clamped to the cap and the heal animation is skipped. For example, cap 100,
		// HP 95, heal 10.2 → ceil 11 → 106 → 100.
		if(hpCurrentPlayer >= maxHpPlayer)
		{
			hpCurrentPlayer = Mathf.CeilToInt(maxHpPlayer);
			uiPageGamePlay.CurrentHp(hpCurrentPlayer);
			return;
		}

    animHpBar.Play("AnimHpHeal");
    uiPageGamePlay.CurrentHp(hpCurrentPlayer);
	}



	//score
	public void Score(int _score, string _typeScore)
	{

    // Adds the points to both the running score and the stored total, then advances the combo.
    scorePlayer += _score;
		this.scoreAllGamePlay.TotalScore += _score;
		bool scoreMax = false;
		comboScore++;
    comboHitNote++;
    // With fullCombo 140 the combo sound plays every 20 hits. Under 7 notes the threshold is 0 and
    // it plays on every hit.
    if(comboHitNote >= (fullCombo / 7))
		{
      SoundControlScript.PlaySound("combo", false);
      comboHitNote = 0;
		}	
		// The >= test also catches a tie, so scoreMax is true whenever the current combo equals
		// the best, which includes every hit while the combo is unbroken.
		if (comboScore >= maxCombo)
		{
			maxCombo = comboScore;
			this.scoreAllGamePlay.combo = this.maxCombo;
			scoreMax = true;
		}
		// Once reached, every later Score call invokes the full-combo callback again.
		if (this.maxCombo >= fullCombo)
		{
			SendFullCombo();
		}

		// Rank is recomputed from the running score after every hit.
		CheckRankScore(scorePlayer);
		uiPageGamePlay.CurrentScore(scorePlayer, comboScore, maxCombo, _typeScore, scoreMax);
	}

	private void CheckRankScore(int _score)
	{
		// With thresholds 1000, 2000, 3000 and 4000, a score of 2500 fails S and A, meets B and
		// gets rank 2. Anything below cRank gets 0.
		if (_score >= sRank)
			rankScorePlayer = 4;
		else if (_score >= aRank)
			rankScorePlayer = 3;
		else if (_score >= bRank)
			rankScorePlayer = 2;
		else if (_score >= cRank)
			rankScorePlayer = 1;
		else
			rankScorePlayer = 0;
		this.scoreAllGamePlay.rankScore = rankScorePlayer;
	}

	/// <summary>
	/// Maps the judgment to a leader-skill value (10, 9, 5 or 2) and sends it to the display. A
	/// miss or any other judgment keeps the previous value but still sends it. Nothing happens
	/// while isLeaderActive is set.
	/// </summary>
	public void LeaderSkill(CheckScore.eTypeScore _typeScore)
	{
		if (!this.isLeaderActive)
		{
			switch (_typeScore)
			{
				case eTypeScore.FANTASTIC:
					leaderSkillCurrent = 10;
					break;
				case eTypeScore.PERFECT:
					leaderSkillCurrent = 9;
					break;
				case eTypeScore.GREAT:
					leaderSkillCurrent = 5;
					break;
				case eTypeScore.GOOD:
					leaderSkillCurrent = 2;
					break;
				default:
					break;
			}
			this.uiPageGamePlay.CenterSkill(leaderSkillCurrent);
		}
	}
	/// <summary>
	/// Tallies one judgment in both the label counters and the play totals without touching score,
	/// combo or labels.
	/// </summary>
	private void AddScoreGamePlay(CheckScore.eTypeScore _typeScore)
	{
		switch (_typeScore)
		{

			case eTypeScore.FANTASTIC:
				this.totalFantastic++;
				this.scoreAllGamePlay.fantastic++;
				break;
			case eTypeScore.PERFECT:
				this.totalPerfect++;
				this.scoreAllGamePlay.perfect++;
				break;
			case eTypeScore.GREAT:
				this.totalGreat++;
				this.scoreAllGamePlay.great++;
				break;
			case eTypeScore.GOOD:
				this.totalGood++;
				this.scoreAllGamePlay.good++;
				break;
			case eTypeScore.Miss:
				this.totalMiss++;
				this.scoreAllGamePlay.miss++;
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Judgment tally plus one red tap note; the Green and Blue methods below do the same for the
	/// hold and swipe counts.
	/// </summary>
	public void AddScoreDataRed(CheckScore.eTypeScore _typeScore)
	{
		this.AddScoreGamePlay(_typeScore);
		this.scoreAllGamePlay.redTapScore++;
	}

	public void AddScoreDataGreen(CheckScore.eTypeScore _typeScore)
	{
		this.AddScoreGamePlay(_typeScore);
		this.scoreAllGamePlay.greenHoldScore++;
	}

	public void AddScoreDataBlue(CheckScore.eTypeScore _typeScore)
	{
		this.AddScoreGamePlay(_typeScore);
		this.scoreAllGamePlay.blueSwipeScore++;
	}
	/// <summary>
	/// Counts a dual note only; no judgment is tallied.
	/// </summary>
	public void AddDualInDataScore()
	{
		this.scoreAllGamePlay.dualScore++;
	}


  public void SendFullCombo()
  {
    if (actionFullCombo != null)
    {
      actionFullCombo.Invoke(true);
    }
  }

  /// <summary>
  /// Each call counts one festival note. While inactive, the display receives the count before the
  /// add, so it sees 0 to 7; the eighth call reaches 8, activates the festival, records one
  /// activation and empties the list. While active, each call only refreshes the active display
  /// with the current count, which is 0 after activation. Nothing here sets isFestivalActive back
  /// to false.
  /// </summary>
  public void FestivalAdd()
	{
		this.scoreAllGamePlay.festivalNote++;
		if (this.isFestivalActive)
		{
			this.uiPageGamePlay.FestivalActive(listFestival.Count);
		}
    else
		{
			this.uiPageGamePlay.ShowUIFestival(listFestival.Count);
			listFestival.Add(0);
			if (this.listFestival.Count >= 8)
			{
				this.uiPageGamePlay.FestivalActive(listFestival.Count);
				this.isFestivalActive = true;
				this.scoreAllGamePlay.festivalActive++;
				listFestival.Clear();
			}
		}
	}

	/// <summary>
	/// Tallies the judgment and adds to the color score of the note's type: tap to red, left and
	/// right flicks to blue, the three hold kinds to green. Points are the color power times 1.0,
	/// 0.9, 0.5 or 0.2 from Fantastic down to Good, rounded up; for example, blueP 25 on a Great
	/// gives 12.5 → 13. A miss adds only to the miss tallies.
	/// </summary>
	public void TotalScore(ETypeNote _typeNote,eTypeScore _typeScore)
	{
		switch (_typeNote)
		{
			case ETypeNote.tap:

				float redScore = 0f;

				switch (_typeScore)
				{
					case eTypeScore.FANTASTIC:
						this.totalFantastic++;
						this.scoreAllGamePlay.fantastic++;
						redScore = this.redP * (1.0f);
						this.scoreAllGamePlay.redScore += Mathf.CeilToInt(redScore);
						break;
					case eTypeScore.PERFECT:
						this.totalPerfect++;
						this.scoreAllGamePlay.perfect++;
						redScore = this.redP * (0.9f);
						this.scoreAllGamePlay.redScore += Mathf.CeilToInt(redScore);
						break;
					case eTypeScore.GREAT:
						this.totalGreat++;
						this.scoreAllGamePlay.great++;
						redScore = this.redP * (0.5f);
						this.scoreAllGamePlay.redScore += Mathf.CeilToInt(redScore);
						break;
					case eTypeScore.GOOD:
						this.totalGood++;
						this.scoreAllGamePlay.good++;
						redScore = this.redP * (0.2f);
						this.scoreAllGamePlay.redScore += Mathf.CeilToInt(redScore);
						break;
					case eTypeScore.Miss:
						this.totalMiss++;
						this.scoreAllGamePlay.miss+=1;
						break;
					default:
						break;
				}
				break;
			case ETypeNote.flickLeft:

				float blueScoreL = 0f;
				switch (_typeScore)
				{
					case eTypeScore.FANTASTIC:
						this.totalFantastic++;
						this.scoreAllGamePlay.fantastic++;
						blueScoreL = this.blueP * (1.0f);
						this.scoreAllGamePlay.blueScore += Mathf.CeilToInt(blueScoreL);
						break;
					case eTypeScore.PERFECT:
						this.totalPerfect++;
						this.scoreAllGamePlay.perfect++;
						blueScoreL = this.blueP * (0.9f);
						this.scoreAllGamePlay.blueScore += Mathf.CeilToInt(blueScoreL);
						break;
					case eTypeScore.GREAT:
						this.totalGreat++;
						this.scoreAllGamePlay.great++;
						blueScoreL = this.blueP * (0.5f);
						this.scoreAllGamePlay.blueScore += Mathf.CeilToInt(blueScoreL);
						break;
					case eTypeScore.GOOD:
						this.totalGood++;
						this.scoreAllGamePlay.good++;
						blueScoreL = this.blueP * (0.2f);
						this.scoreAllGamePlay.blueScore += Mathf.CeilToInt(blueScoreL);
						break;
					case eTypeScore.Miss:
						this.totalMiss++;
						this.scoreAllGamePlay.miss+=1;
						break;
					default:
						break;
				}
				break;
			case ETypeNote.flickRight:

				float blueScoreR = 0f;

				switch (_typeScore)
				{
					case eTypeScore.FANTASTIC:
						this.totalFantastic++;
						this.scoreAllGamePlay.fantastic++;
						blueScoreR = this.blueP * (1.0f);
						this.scoreAllGamePlay.blueScore += Mathf.CeilToInt(blueScoreR);
						break;
					case eTypeScore.PERFECT:
						this.totalPerfect++;
						this.scoreAllGamePlay.perfect++;
						blueScoreR = this.blueP * (0.9f);
						this.scoreAllGamePlay.blueScore += Mathf.CeilToInt(blueScoreR);
						break;
					case eTypeScore.GREAT:
						this.totalGreat++;
						this.scoreAllGamePlay.great++;
						blueScoreR = this.blueP * (0.5f);
						this.scoreAllGamePlay.blueScore += Mathf.CeilToInt(blueScoreR);
						break;
					case eTypeScore.GOOD:
						this.totalGood++;
						this.scoreAllGamePlay.good++;
						blueScoreR = this.blueP * (0.2f);
						this.scoreAllGamePlay.blueScore += Mathf.CeilToInt(blueScoreR);
						break;
					case eTypeScore.Miss:
						this.totalMiss++;
						this.scoreAllGamePlay.miss+=1;
						break;
					default:
						break;
				}
				break;
			case ETypeNote.holdFirst:

				float greenScoreF = 0f;

				switch (_typeScore)
				{
					case eTypeScore.FANTASTIC:
						this.totalFantastic++;
						this.scoreAllGamePlay.fantastic++;
						greenScoreF = this.greenP * (1.0f);
						this.scoreAllGamePlay.greenScore += Mathf.CeilToInt(greenScoreF);
						break;
					case eTypeScore.PERFECT:
						this.totalPerfect++;
						this.scoreAllGamePlay.perfect++;
						greenScoreF = this.greenP * (0.9f);
						this.scoreAllGamePlay.greenScore += Mathf.CeilToInt(greenScoreF);
						break;
					case eTypeScore.GREAT:
						this.totalGreat++;
						this.scoreAllGamePlay.great++;
						greenScoreF = this.greenP * (0.5f);
						this.scoreAllGamePlay.greenScore += Mathf.CeilToInt(greenScoreF);
						break;
					case eTypeScore.GOOD:
						this.totalGood++;
						this.scoreAllGamePlay.good++;
						greenScoreF = this.greenP * (0.2f);
						this.scoreAllGamePlay.greenScore += Mathf.CeilToInt(greenScoreF);
						break;
					case eTypeScore.Miss:
						this.totalMiss++;
						this.scoreAllGamePlay.miss+=1;
						break;
					default:
						break;
				}
				break;
			case ETypeNote.hold:

				float greenScore = 0f;

				switch (_typeScore)
				{
					case eTypeScore.FANTASTIC:
						this.totalFantastic++;
						this.scoreAllGamePlay.fantastic++;
						greenScore = this.greenP * (1.0f);
						this.scoreAllGamePlay.greenScore += Mathf.CeilToInt(greenScore);
						break;
					case eTypeScore.PERFECT:
						this.totalPerfect++;
						this.scoreAllGamePlay.perfect++;
						greenScore = this.greenP * (0.9f);
						this.scoreAllGamePlay.greenScore += Mathf.CeilToInt(greenScore);
						break;
					case eTypeScore.GREAT:
						this.totalGreat++;
						this.scoreAllGamePlay.great++;
						greenScore = this.greenP * (0.5f);
						this.scoreAllGamePlay.greenScore += Mathf.CeilToInt(greenScore);
						break;
					case eTypeScore.GOOD:
						this.totalGood++;
						this.scoreAllGamePlay.good++;
						greenScore = this.greenP * (0.2f);
						this.scoreAllGamePlay.greenScore += Mathf.CeilToInt(greenScore);
						break;
					case eTypeScore.Miss:
						this.totalMiss++;
						this.scoreAllGamePlay.miss+=1;
						break;
					default:
						break;
				}
				break;
			case ETypeNote.holdLast:

				float greenScoreL = 0f;

				switch (_typeScore)
				{
					case eTypeScore.FANTASTIC:
						this.totalFantastic++;
						this.scoreAllGamePlay.fantastic++;
						greenScoreL = this.greenP * (1.0f);
						this.scoreAllGamePlay.greenScore += Mathf.CeilToInt(greenScoreL);
						break;
					case eTypeScore.PERFECT:
						this.totalPerfect++;
						this.scoreAllGamePlay.perfect++;
						greenScoreL = this.greenP * (0.9f);
						this.scoreAllGamePlay.greenScore += Mathf.CeilToInt(greenScoreL);
						break;
					case eTypeScore.GREAT:
						this.totalGreat++;
						this.scoreAllGamePlay.great++;
						greenScoreL = this.greenP * (0.5f);
						this.scoreAllGamePlay.greenScore += Mathf.CeilToInt(greenScoreL);
						break;
					case eTypeScore.GOOD:
						this.totalGood++;
						this.scoreAllGamePlay.good++;
						greenScoreL = this.greenP * (0.2f);
						this.scoreAllGamePlay.greenScore += Mathf.CeilToInt(greenScoreL);
						break;
					case eTypeScore.Miss:
						this.totalMiss++;
						this.scoreAllGamePlay.miss+=1;
						break;
					default:
						break;
				}
				break;
			default:
				break;
		}

		SetScoreText();
	}

	/// <summary>
	/// Rewrites the five judgment labels from the running counters. It runs after each TotalScore
	/// call and after each damage.
	/// </summary>
	void SetScoreText()
	{
		totalFantasticText.text = "TotalFantastic : " + totalFantastic.ToString();
		totalPerfectText.text = "TotalPerfect : " + totalPerfect.ToString();
		totalGreatText.text = "TotalGreat : " + totalGreat.ToString();
		totalGoodText.text = "TotalGood : " + totalGood.ToString();
		totalMissText.text = "TotalMiss : " + totalMiss.ToString();
	}

}
