/*
 * Ends a driving level when the vehicle enters a FinishLine trigger or hits a Crash object. It
 * brakes the car, may raise the episode's unlocked-level count, and two seconds later asks
 * MenusManager for the result popup. The isLevelFinished flag lets only the first outcome count,
 * so later collisions are ignored. On early levels a crash respawns the car instead of failing the
 * level.
 */
using UnityEngine;
using System.Collections;

public class PlayerEventHandler : MonoBehaviour 
{

	public bool isLevelFinished;

	void Start ()
	{
		isLevelFinished = false;
	}

	void OnTriggerEnter(Collider col) 
	{
		if (col.gameObject.tag.Equals ("FinishLine") && !isLevelFinished) 
		{
			LevelComplete ();
		} 

	}

	void OnCollisionEnter(Collision col) 
	{
		if (col.gameObject.tag.Equals ("Crash") && !isLevelFinished) 
		{
			// On levels 1 and 2 a crash sends the car back to the saved respawn pose. From level 3
			// on, it fails the level and enables the CarBlast component.
			if (UserPrefs.selectedLevel > 2) 
			{
				LevelFailed ();
				GetComponent<CarBlast> ().enabled = true;
			}
			else
				Respawn ();
		} 

	}

	void ApplyBrakes()
	{
		GetComponent<VehicleParent> ().SetEbrake (1);
		GetComponent<Rigidbody> ().drag = 1.5f;
	}

	public void Respawn()
	{
		ApplyBrakes ();
		StartCoroutine (Respawning ());
	}

	/// <summary>
	/// Waits 0.3 s while the braked car slows, then moves it to the saved respawn pose. After 0.5 s
	/// more it releases the e-brake and sets drag back to 0 so the car can drive again.
	/// </summary>
	IEnumerator Respawning()
	{
		yield return new WaitForSeconds (0.3f);
		transform.position = UserPrefs.respawnPosition;
		transform.rotation = UserPrefs.respawnRotation;
		yield return new WaitForSeconds (0.5f);
		GetComponent<VehicleParent> ().SetEbrake (0);
		GetComponent<Rigidbody> ().drag = 0f;
	}


	public void LevelComplete()
	{
		if (!isLevelFinished)
		{
			isLevelFinished = true;
			ApplyBrakes ();
						
			// Raises the count only when the level just won is the highest unlocked one and the
			// count is below the per-episode cap. For example, with 3 unlocked, level 3 selected
			// and a cap of 10, the count becomes 4; replaying level 2 leaves it at 3. The episode
			// number is 1-based.
			if(UserPrefs.UnlockedLevels[UserPrefs.selectedEpisode-1]<=UserPrefs.selectedLevel&&UserPrefs.UnlockedLevels[UserPrefs.selectedEpisode-1]<Constants.levelsPerEpisode)
				UserPrefs.UnlockedLevels[UserPrefs.selectedEpisode-1]++;
			
			// Invoke looks the method up by its name string, so renaming LevelCompleteWithDelay
			// would silently stop the popup.
			Invoke("LevelCompleteWithDelay", 2.0f);
		}
	}

	void LevelCompleteWithDelay()
	{
		MenusManager.Instance.ChangeState(MenusManager.GameStates.LevelCompletePopup);
	}

	public void LevelFailed()
	{
		if (!isLevelFinished)
		{
			isLevelFinished = true;
			ApplyBrakes ();
			Invoke("LevelFailWithDelay", 2.0f);
		}
	}

	void LevelFailWithDelay()
	{
		MenusManager.Instance.ChangeState(MenusManager.GameStates.LevelFailPopup);
	}


}
