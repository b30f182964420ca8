using UnityEngine;
using GameAnalyticsSDK.Setup;

public class MainMenuEventListener : MonoBehaviour {

	public GameObject rateUsBtn;

	public MainMenuEventListener () {
	}

	void OnEnable () {
		rateUsBtn.SetActive (false);
		if (UserPrefs.UnlockedLevels [0] > 2 && !UserPrefs.RateUsDone) {
			rateUsBtn.SetActive (true);
		  }
		else{
			rateUsBtn.SetActive (false);
			}
	}

	public void OnClickStartButton(){
		GAManager.Instance.LogDesignEvent ("MainMenu:Play");
		MenusManager.Instance.ChangeState (MenusManager.GameStates.VehicleSelecionMenu);
	}

	public void Facebook(){
		Application.OpenURL (Constants.FACEBOOK_LINK);
	}

	public void Twitter(){
		Application.OpenURL (Constants.TWITTER_LINK);
	}

	public void Youtube(){
	}

	public void Share(){
	}

	public void RateUs(){

		#if (UNITY_IOS || UNITY_IPHONE_API)
		Application.OpenURL("https://goo.gl/Btowse");
		#else
		Application.OpenURL("market://details?id=com.priderix.carstunts2017");
		GAManager.Instance.LogDesignEvent ("RateUs:GooglePlayStore");
		#endif
		UserPrefs.RateUsDone = true;
		UserPrefs.Save ();
	}

	public void MoreGames(){
		#if (UNITY_IOS || UNITY_IPHONE_API)
		Application.OpenURL("https://goo.gl/Sx0nvj");
		#else
		Application.OpenURL("market://search?q=pub: PrideRix");
		#endif
	}

	public void Exit(){
		UserPrefs.Save ();
		Application.Quit ();
	}
}
