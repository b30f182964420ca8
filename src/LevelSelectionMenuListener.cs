/*
 * Shows the selected episode's level grid with lock sprites on levels not yet unlocked, and
 * handles taps on it. An unlocked level starts loading, the next locked level offers a rewarded
 * video to unlock it, and any later level shows a popup. A successful video raises the episode's
 * unlocked count, which is saved when the menu is disabled.
 */
using UnityEngine;
using GameAnalyticsSDK.Setup;

public class LevelSelectionMenuListener : MonoBehaviour {
	public GameObject[] LockedSprites;
	public GameObject UnlockLevelPopup;
	public GameObject NoVideoAvailablePopup;
	public GameObject PreviousLevelLockedPopup;
	int selectedLevel = -1;

	void Start () {
	}

	void OnEnable () {
		UnlockLevelPopup.SetActive (false);
		NoVideoAvailablePopup.SetActive (false);
		RefreshStatus ();
	}

	void OnDisable(){
		UserPrefs.Save ();
	}

	void RefreshStatus(){
		UnlockLevelPopup.SetActive (false);
		selectedLevel = -1;
		// Level 1 is never locked, so lock sprite i-1 belongs to level i+1 and shows while
		// i >= the unlocked count. With 3 unlocked, levels 1–3 show no lock and levels 4–10 do.
		for (int i = 1; i < Constants.levelsPerEpisode; i++) {
			if (i < UserPrefs.UnlockedLevels [UserPrefs.selectedEpisode - 1]) {
				LockedSprites [i - 1].SetActive (false);
			} else {
				LockedSprites [i - 1].SetActive (true);
			}
		}
	}

	public void Back(){
		MenusManager.Instance.ChangeState (MenusManager.GameStates.VehicleSelecionMenu);
	}

	public void OnClickLevel(string levelNum){
		
		selectedLevel = int.Parse (levelNum);
		// For example, with 3 levels unlocked, tapping level 4 gives a gap of 1 and offers the
		// video, while tapping level 6 gives a gap of 3 and shows the previous-level popup.
		if (int.Parse (levelNum) > UserPrefs.UnlockedLevels [UserPrefs.selectedEpisode - 1]) {
			if (int.Parse (levelNum) - UserPrefs.UnlockedLevels [UserPrefs.selectedEpisode - 1] == 1) {
				UnlockLevel ();
			} else {
				PreviousLevelLockedPopup.SetActive (true);
			}
			return;
		}

	
		// The ad state is entered only once more than two levels of the episode are unlocked.
		if (UserPrefs.UnlockedLevels [UserPrefs.selectedEpisode-1] > 2) {
			MenusManager.Instance.ChangeState (MenusManager.GameStates.DisplayAd);
		}

		UserPrefs.selectedLevel = int.Parse (levelNum);

		GAManager.Instance.LogDesignEvent ("LevelSelection:PlayLevel:"+UserPrefs.selectedLevel);

		MenusManager.Instance.ChangeState (MenusManager.GameStates.LoadingMenu);

	}

	void UnlockLevel(){
		UnlockLevelPopup.SetActive (true);
	}


	public void OnClickNo(){
		UnlockLevelPopup.SetActive (false);
	}
	public void OnClickWatchVideo(){
		UnlockLevelPopup.SetActive(false);
		AdsManager.Instance.RequestRevive(gameObject, "UnlockSuccess", "UnlockFailed");
	}

	public void UnlockSuccess(){
		// selectedLevel still holds the level tapped in OnClickLevel, which is one above the old
		// count, so only that level gets unlocked.
		UserPrefs.UnlockedLevels [UserPrefs.selectedEpisode - 1] = selectedLevel;
		RefreshStatus ();
	}

	public void UnlockFailed(){
		NoVideoAvailablePopup.SetActive (true);
	}

	public void OnClickOkNoVideoAvailable(){
		NoVideoAvailablePopup.SetActive (false);
		PreviousLevelLockedPopup.SetActive (false);
	}
}
