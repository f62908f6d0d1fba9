/*
 * Drives a loading overlay that shows a progress bar with percentage text, a file name and a
 * current/max file counter. It also has a lock mode that hides every indicator behind a
 * transparent background. On Awake it hands itself to AssetLoading so loading code can reach it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BGLoading : MonoBehaviour {

	#region var
	public Image bg;
	public Animator animLoad;
	public Text txtPercent;
	public Image backBar, imgBar;
	public Text txtNameFile;
	public Text txtAmountFile;
	private int maxFile;
	#endregion

	/// <summary>
	/// Registers this instance through AssetLoading's SetBGLoading setter as soon as the component
	/// wakes.
	/// </summary>
	private void Awake () {
		AssetLoading.SetBGLoading = this;
	}
	
	public void OpenLoading ()
	{
		// Moving the overlay to the end of its siblings draws it over the other UI under the same
		// parent.
		transform.SetSiblingIndex(100);
		animLoad.gameObject.SetActive(true);
		gameObject.SetActive(true);
	}

	public void CloseLoading ()
	{
		txtNameFile.text = "";
		txtAmountFile.gameObject.SetActive(false);
		txtNameFile.gameObject.SetActive(false);
		// Index 0 puts the overlay behind its siblings before it is hidden.
		transform.SetSiblingIndex(0);
		gameObject.SetActive(false);	
	}

	public void HandleLoading (float _load)
	{
		SetLoading (_load);
	}

	public void SetAmountFile (int _current, int _max = 0)
	{
		// A _max of 0 keeps the previous total: SetAmountFile(3, 10) shows "3/10", then
		// SetAmountFile(4) shows "4/10".
		if (_max != 0) {
			maxFile = _max;
		}
		txtAmountFile.text = _current + "/" + maxFile;
		txtAmountFile.gameObject.SetActive(true);
	}

	public void SetNameFileLoading (string _nameFile)
	{
		txtNameFile.text = _nameFile;
		txtNameFile.gameObject.SetActive(true);
	}

	public void SetLoading (float _load)
	{
		backBar.gameObject.SetActive(true);
		imgBar.gameObject.SetActive(true);
		txtPercent.gameObject.SetActive(true);
		// fillAmount works in 0 to 1. For example, _load 0.456 fills 45.6% of the bar, and the
		// text rounds 45.6 to "46 %".
		imgBar.fillAmount = _load;
		txtPercent.text = Mathf.Round((float)100 * _load) + " %";
	}

	/// <summary>
	/// Replaces the progress display with a plain message and hides the bar, file name and counter.
	/// </summary>
	public void SetLoadDefault (string _strLoad)
	{
		backBar.gameObject.SetActive(false);
		imgBar.gameObject.SetActive(false);
		txtAmountFile.gameObject.SetActive(false);
		txtNameFile.gameObject.SetActive(false);
		txtPercent.gameObject.SetActive(true);
		txtPercent.text = _strLoad;
	}

	public void LockTouchScreen (bool _isLock)
	{
		// Locking hides every indicator and makes the background fully transparent, so the active
		// overlay sits on top and shows nothing.
		if (_isLock) {
			backBar.gameObject.SetActive(false);
			imgBar.gameObject.SetActive(false);
			txtAmountFile.gameObject.SetActive(false);
			txtNameFile.gameObject.SetActive(false);
			txtPercent.gameObject.SetActive(false);
			animLoad.gameObject.SetActive(false);
			bg.color = new Color(0f, 0f, 0f, 0f);
			transform.SetSiblingIndex(100);
		} else {
			// Unlocking restores the dim background (alpha 120/255) for the next OpenLoading, then
			// hides the overlay.
			bg.color = new Color(0f, 0f, 0f, (float)120/(float)255);
		}
		gameObject.SetActive(_isLock);
	}
}
