/*
 * Runs the vehicle picker. NavLeft and NavRight step a 1-based index through Vehicles, hiding the
 * old model before RefreshStatus shows the new one and updates the arrow buttons and lock screen.
 * Next proceeds only with an unlocked vehicle; otherwise it offers a rewarded video. AdsManager
 * reports the result by calling UnlockSuccess or UnlockFailed by name on this object. Unlock state
 * lives in UserPrefs and is saved when the menu is disabled.
 */
using UnityEngine;

public class VehicleSelectionMenuEventListener : MonoBehaviour {

	public GameObject[] Vehicles;
	public GameObject nextVehicleBtn;
	public GameObject prevVehicleBtn;
	public GameObject LockScreen;
	public GameObject UnlockVehiclePopup;
	public GameObject NoVideoAvailablePopup;

	/// <summary>
	/// This index is 1-based, so it runs from 1 to Vehicles.Length, and each array access subtracts
	/// 1.
	/// </summary>
	public int currentVehicle= 1;
	// Use this for initialization
	void Start () 
	{
	}



	void OnEnable()
	{

		UnlockVehiclePopup.SetActive (false);
		NoVideoAvailablePopup.SetActive (false);

		RefreshStatus ();
	}

	void OnDisable()
	{
		// Saving on disable keeps any vehicle unlocked while this menu was open, as well as the
		// selected vehicle.
		UserPrefs.Save ();
	}

	public void Next()
	{

		// The vehicle is stored as the selected one only when it is unlocked.
		if (UserPrefs.UnlockedVehicles [currentVehicle - 1] ) 
		{
			UserPrefs.selectedVehicle = currentVehicle;
			GAManager.Instance.LogDesignEvent ("VehicleSelection:Play");
			MenusManager.Instance.ChangeState(MenusManager.GameStates.LevelSelectionMenu);
		}
		else
		{
			UnlockVehicle ();
		}
	}

	public void Back()
	{
		MenusManager.Instance.ChangeState(MenusManager.GameStates.MainMenu);
	}

	void RefreshStatus()
	{
		if (currentVehicle > 1)
			prevVehicleBtn.SetActive (true);
		else
			prevVehicleBtn.SetActive (false);


		// Hiding the arrow at either end keeps currentVehicle within 1..Vehicles.Length.
		if (currentVehicle < Vehicles.Length)
			nextVehicleBtn.SetActive (true);
		else
			nextVehicleBtn.SetActive (false);
	



		if (UserPrefs.UnlockedVehicles [currentVehicle - 1]) 
		{
			LockScreen.SetActive (false);
		}
		else
			LockScreen.SetActive (true);
		
		
		// Only this model is shown because NavLeft and NavRight hide the previous model before
		// changing the index.
		Vehicles [currentVehicle-1].SetActive (true);
		
	}

	public void NavLeft()
	{
		if (currentVehicle > 1) 
		{
			Vehicles [currentVehicle-1].SetActive (false);
			currentVehicle--;
		}
		RefreshStatus ();
	}


	public void NavRight()
	{
		if (currentVehicle < Vehicles.Length) 
		{

			Vehicles [currentVehicle-1].SetActive (false);
			currentVehicle++;
		}
		RefreshStatus ();
	}


	public void UnlockVehicle()
	{
		UnlockVehiclePopup.SetActive (true);
	}


	public void OnClickNo()
	{

		UnlockVehiclePopup.SetActive (false);
	}

	public void OnClickWatchVideo()
	{
		UnlockVehiclePopup.SetActive (false);
		// The two strings name methods on this object for the ads manager to call after the video
		// succeeds or fails.
		AdsManager.Instance.RequestRevive(gameObject, "UnlockSuccess", "UnlockFailed");
	}

	public void UnlockSuccess()
	{
		// The unlock applies to the vehicle on screen when the callback arrives, then
		// RefreshStatus hides the lock screen.
		UserPrefs.UnlockedVehicles [currentVehicle - 1] = true;
		RefreshStatus ();
	}

	public void UnlockFailed()
	{

		NoVideoAvailablePopup.SetActive (true);
	}

	public void OnClickOkNoVideoAvailable()
	{
		NoVideoAvailablePopup.SetActive (false);
	}
}
