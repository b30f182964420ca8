/*
 * Drives the level-failed screen. Enabling it logs a Fail progression event, and 2.2 seconds later
 * it freezes time and pauses audio. Disabling restores both, and the buttons return to the main
 * menu or reload the level.
 */
using UnityEngine;
using GameAnalyticsSDK.Setup;

public class LevelFailEventListener : MonoBehaviour {

	public LevelFailEventListener () {
	}

	void OnEnable () {
		Invoke ("MuteSound", 2.2f);
		GAManager.Instance.LogProgressionEvent (GameAnalyticsSDK.GAProgressionStatus.Fail, "LevelFail", "World" + UserPrefs.selectedEpisode, "LevelNo" + UserPrefs.selectedLevel);
	}

	void MuteSound(){
		AudioListener.pause = true;
		Time.timeScale = 0;
	}

	void OnDisable(){
		Time.timeScale = 1;
		// Drops a still-pending MuteSound so that closing the screen early cannot freeze the game
		// afterwards.
		CancelInvoke ();
		Time.timeScale = 1;
		if(UserPrefs.PlaySound)
		AudioListener.pause = false;
	}

	public void Home(){
		MenusManager.Instance.ChangeState (MenusManager.GameStates.DisplayAd);
		UnityEngine.SceneManagement.SceneManager.LoadScene (Constants.SCENE_NAMES [0], UnityEngine.SceneManagement.LoadSceneMode.Single);
		MenusManager.Instance.ChangeState (MenusManager.GameStates.MainMenu);
	}

	public void Retry(){
		MenusManager.Instance.ChangeState (MenusManager.GameStates.DisplayAd);
		MenusManager.Instance.ChangeState (MenusManager.GameStates.LoadingMenu);
	}
}
