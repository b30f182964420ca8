using UnityEngine;
using GameAnalyticsSDK.Setup;

public class RateUsEventListener : MonoBehaviour {

	public RateUsEventListener () {
	}

	void OnEnable () {
		AudioListener.pause = true;
		Time.timeScale = 0;
	}

	void OnDisable(){

	}

	public void YesRateUs(){
		#if (UNITY_IOS || UNITY_IPHONE_API)
		Application.OpenURL("https://goo.gl/Btowse");
		#else
		Application.OpenURL("market://details?id=com.priderix.carstunts2017");
		GAManager.Instance.LogDesignEvent ("RateUs:GooglePlayStore");
		#endif

		UserPrefs.RateUsDone = true;
		Time.timeScale = 1;
		if(UserPrefs.PlaySound)
		AudioListener.pause = false;
		MenusManager.Instance.ChangeState (MenusManager.GameStates.LevelCompletePopup);
	}

	public void NoRateUs(){
		Time.timeScale = 1;
		if(UserPrefs.PlaySound)
		AudioListener.pause = false;
		MenusManager.Instance.ChangeState (MenusManager.GameStates.LevelCompletePopup);
	}

	public void LaterRateUs(){
		Time.timeScale = 1;
		if(UserPrefs.PlaySound)
		AudioListener.pause = false;
		MenusManager.Instance.ChangeState (MenusManager.GameStates.LevelCompletePopup);
	}
}
