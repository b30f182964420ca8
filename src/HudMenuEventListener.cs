/*
 * Drives the player's vehicle from held HUD buttons and runs the level countdown. Press handlers
 * only set flags. Update turns those flags into accel, brake, steer, e-brake and boost input each
 * frame, and it runs only in the Gameplay state with a target set. Release handlers clear their
 * flag and reset that input at once. The timer starts from the selected level's limit and fails
 * the level when it runs out.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HudMenuEventListener : MonoBehaviour
{
	public VehicleParent target;
	bool isForward;
	bool isBackward;
	bool isBrake;
	bool isLeft;
	bool isRight;
	bool isBoost;

	public Text timerLbl;
	float time;

	void Start ()
	{
		// selectedLevel counts from 1, so level 3 reads index 2 and gets 120 s.
		time = Constants.timePerLevel [UserPrefs.selectedLevel - 1];
	}

	public void OnEnable ()
	{
		// Showing the HUD switches the state to Gameplay, which Update needs before it does
		// anything.
		MenusManager.Instance.ChangeState (MenusManager.GameStates.Gameplay);
	}

	public void OnDisable ()
	{
	}

	void Update ()
	{
		if (MenusManager.Instance.currentGameState != MenusManager.GameStates.Gameplay) {
			return;
		}

		if (target == null) {
			return;
		}

		// Accelerate wins over reverse when both are held, and left wins over right.
		if (isForward) {
			target.SetAccel (1f);
		} else if (isBackward) {
			target.SetBrake (1f);
		}

		if (isLeft) {
			target.SetSteer (-1f);
		} else if (isRight) {
			target.SetSteer (1f);
		}

		if (isBrake) {
			target.SetEbrake (1f);
		} else {
			target.SetEbrake (0f);
		}

		// While boost is held, 0.15 along the car's forward axis is added to its velocity every
		// frame, not scaled by deltaTime, and full throttle is forced.
		if (isBoost) {
			target.SetBoost (true);
			target.rb.velocity += target.transform.forward * 0.15f;
			target.SetAccel (1f);
		}

		if (time >= 0) {
			time -= Time.deltaTime;
			// Whole minutes and seconds, never below zero. For example, 75.4 s shows as "1 : 15".
			timerLbl.text = string.Format ("{0:0} : {1:00}", Mathf.Floor (Mathf.Max (time, 0) / 60), Mathf.Floor (Mathf.Max (time, 0) % 60));
		}
		// This runs every frame while time is at or below zero and the state is still Gameplay, so
		// LevelFailed can be called more than once.
		if (time <= 0) {
			target.gameObject.GetComponent<PlayerEventHandler> ().LevelFailed ();
		}

	}

	void LateUpdate ()
	{
		
	}

	public void OnPressTurnLeft ()
	{
		isLeft = true;
	}

	public void OnReleaseTurnLeft ()
	{
		isLeft = false;
		target.SetSteer (0f);
	}

	public void OnPressTurnRight ()
	{
		isRight = true;
	}

	public void OnReleaseTurnRight ()
	{
		isRight = false;
		target.SetSteer (0f);
	}

	public void OnPressAccel ()
	{
		isForward = true;
	}

	public void OnReleaseAccel ()
	{
		isForward = false;
		target.SetAccel (0f);
	}

	public void OnPressReverse ()
	{
		isBackward = true;
	}

	public void OnReleaseReverse ()
	{
		isBackward = false;
		target.SetBrake (0f);
	}

	public void OnPressBrake ()
	{
		isBrake = true;
	}

	public void OnReleaseBrake ()
	{
		isBrake = false;
		target.SetEbrake (0f);
	}

	public void OnPressBoost ()
	{
		isBoost = true;
		// Motion blur on the main camera is on only while boost is held.
		UnityEngine.Camera.main.GetComponent<UnityStandardAssets.ImageEffects.MotionBlur> ().enabled = true;
	}

	public void OnReleaseBoost ()
	{
		isBoost = false;
		UnityEngine.Camera.main.GetComponent<UnityStandardAssets.ImageEffects.MotionBlur> ().enabled = false;
		target.SetBoost (false);
		target.SetAccel (0f);
	}

	public void OnClickCamera ()
	{
		Camera.main.GetComponent<CameraControl> ().ChangeCameraAngles ();
	}

	public void OnClickPause ()
	{
		MenusManager.Instance.ChangeState (MenusManager.GameStates.PausePopup);
	}

	public void OnClickRespawn ()
	{
		target.GetComponent<PlayerEventHandler> ().Respawn ();
	}
}
