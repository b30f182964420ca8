/*
 * Pause popup. Enabling it freezes time, pauses audio and shows the sound button that matches the
 * setting. Disabling restores time, sets audio from that setting and saves prefs. The other
 * buttons leave through MenusManager states.
 */
using UnityEngine;
using GameAnalyticsSDK.Setup;

public class PausePopupEventListener : MonoBehaviour {

	public GameObject SoundOffBtn;
	public GameObject SoundOnBtn;

	public PausePopupEventListener () {
	}

	void OnEnable () {
		Time.timeScale = 0;
		if(UserPrefs.PlaySound){
			SoundOffBtn.SetActive (false);
			SoundOnBtn.SetActive (true);
			
		}else{
			SoundOnBtn.SetActive (false);
			SoundOffBtn.SetActive (true);
		}
		AudioListener.pause = true;
	}

	void OnDisable(){
		Time.timeScale = 1;
		// Reads the setting as it stands at close, so a sound toggle made while paused takes
		// effect here.
		AudioListener.pause = !UserPrefs.PlaySound;
		UserPrefs.Save ();
	}

	public void Home(){
		MenusManager.Instance.ChangeState (MenusManager.GameStates.DisplayAd);
		UnityEngine.SceneManagement.SceneManager.LoadScene (Constants.SCENE_NAMES [0], UnityEngine.SceneManagement.LoadSceneMode.Single);
		MenusManager.Instance.ChangeState (MenusManager.GameStates.MainMenu);
	}

	public void Restart(){
		MenusManager.Instance.ChangeState (MenusManager.GameStates.DisplayAd);
		MenusManager.Instance.ChangeState (MenusManager.GameStates.LoadingMenu);
	}

	public void Resume(){
		// Same rule as level selection: the ad state is entered only after more than two levels
		// are unlocked.
		if (UserPrefs.UnlockedLevels [UserPrefs.selectedEpisode-1] > 2) {
			MenusManager.Instance.ChangeState (MenusManager.GameStates.DisplayAd);
		}
		MenusManager.Instance.ChangeState (MenusManager.GameStates.Gameplay);
	}

	/// <summary>
	/// The sound buttons only flip the stored setting and swap which button is shown; audio stays
	/// paused until the popup closes.
	/// </summary>
	public void OnClickSoundOn(){
		UserPrefs.PlaySound = false;
		SoundOnBtn.SetActive (false);
		SoundOffBtn.SetActive (true);
	}
	public void OnClickSoundOff(){
		UserPrefs.PlaySound = true;
		SoundOffBtn.SetActive (false);
		SoundOnBtn.SetActive (true);

	}
}
