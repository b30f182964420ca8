/*
 * Runs the level-complete popup. When shown, it decides whether the next-level button appears,
 * logs the completion to analytics and may show an ad, then freezes time and audio after 1.5 s.
 * When hidden, it restores time and audio and saves progress. Its buttons move to home, restart or
 * the next level through MenusManager states.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelCompletePopupEventListener : MonoBehaviour
{
	public GameObject nextBtn;

	void OnEnable ()
	{
		nextBtn.SetActive (UserPrefs.selectedLevel < Constants.levelsPerEpisode);
		Invoke ("MuteSound", 1.5f);
		GAManager.Instance.LogProgressionEvent (GameAnalyticsSDK.GAProgressionStatus.Complete, "LevelComplete", "World" + UserPrefs.selectedEpisode, "LevelNo" + UserPrefs.selectedLevel, 0);
		// For example, level 4 shows the ad when the episode has at least 2 unlocked levels; level
		// 3 never does.
		if (UserPrefs.UnlockedLevels [UserPrefs.selectedEpisode - 1] >= 2 && UserPrefs.selectedLevel % 2 == 0) {
			AdsManager.Instance.DisplayLevelCP (true);
		}
	}

	void MuteSound ()
	{
		AudioListener.pause = true;
		Time.timeScale = 0;
	}

	void OnDisable ()
	{
		Time.timeScale = 1;
		// Cancels a pending MuteSound if the popup closes within 1.5 s, so time and audio are not
		// frozen after it is gone.
		CancelInvoke ();
		Time.timeScale = 1;
		// Audio resumes only when the sound setting is on.
		if (UserPrefs.PlaySound) {
			AudioListener.pause = false;
		}
		UserPrefs.Save ();
	}

	public void Home ()
	{
		MenusManager.Instance.ChangeState (MenusManager.GameStates.DisplayAd);
		SceneManager.LoadScene (Constants.SCENE_NAMES [0]);
		MenusManager.Instance.ChangeState (MenusManager.GameStates.MainMenu);

	}

	public void Restart ()
	{
		MenusManager.Instance.ChangeState (MenusManager.GameStates.DisplayAd);
		MenusManager.Instance.ChangeState (MenusManager.GameStates.LoadingMenu);
	}

	public void Next ()
	{
		// At the last level the number stays the same, so Next replays that level.
		if (UserPrefs.selectedLevel < Constants.levelsPerEpisode) {
			UserPrefs.selectedLevel++;

		}
		MenusManager.Instance.ChangeState (MenusManager.GameStates.DisplayAd);
		MenusManager.Instance.ChangeState (MenusManager.GameStates.LoadingMenu);
	}
}
