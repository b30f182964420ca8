/*
 * Turns one on-screen button's pointer events into calls on HudMenuEventListener. While the button
 * is held, the matching press call is sent again every frame; on release, the matching release
 * call is sent once.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class HudMenuButtonHandler : MonoBehaviour
{
	public HudMenuEventListener hudListener;
	public bool isAccel;
	public bool isBrake;
	public bool isTurnLeft;
	public bool isTurnRight;
	public bool isReverse;
	public bool isBoost;
	private bool isPressed;

	public void Update ()
	{
		// Only the first flag set in the order accel, brake, left, right, reverse, boost is used,
		// so a button with several flags acts as the first one.
		if (isPressed) {
			if (isAccel) {
				hudListener.OnPressAccel ();
			} else if (isBrake) {
				hudListener.OnPressBrake ();
			} else if (isTurnLeft) {
				hudListener.OnPressTurnLeft ();
			} else if (isTurnRight) {
				hudListener.OnPressTurnRight ();
			} else if (isReverse) {
				hudListener.OnPressReverse ();
			} else if (isBoost) {
				hudListener.OnPressBoost ();
			}
		}
	}

	public void OnPointerDown ()
	{
		isPressed = true;
	}

	public void OnPointerUp ()
	{
		// Clearing isPressed stops Update from sending further press calls after the release.
		isPressed = false;
		if (isAccel) {
			hudListener.OnReleaseAccel ();
		} else if (isBrake) {
			hudListener.OnReleaseBrake ();
		} else if (isTurnLeft) {
			hudListener.OnReleaseTurnLeft ();
		} else if (isTurnRight) {
			hudListener.OnReleaseTurnRight ();
		} else if (isReverse) {
			hudListener.OnReleaseReverse ();
		} else if (isBoost) {
			hudListener.OnReleaseBoost ();
		}
	}
}
