/*
 * Holds player progress and settings in static fields with defaults, and stores them through
 * SecurePlayerPrefs. Save writes each stored field and then flushes. Load reads each one back,
 * using the current value as the fallback, so a missing key keeps its default. Array entries are
 * stored under the array name plus the index, for example UnlockedLevels2 for the third episode.
 */
using UnityEngine;

public class UserPrefs : MonoBehaviour
{
	public static bool RateUsDone = false;
	/// <summary>
	/// FirstLaunch is not written by Save or read by Load.
	/// </summary>
	public static bool FirstLaunch = true;
	public static bool isIgnoreAds = false;

	/// <summary>
	/// One entry per episode, read at index selectedEpisode - 1. The level-complete popup starts
	/// showing ads once this value reaches 2.
	/// </summary>
	public static int[] UnlockedLevels = {
		1,
		1,
		1
	};
	public static int selectedEpisode = 1;
	/// <summary>
	/// selectedLevel, selectedVehicle and the respawn pose are not included in Save or Load.
	/// </summary>
	public static int selectedLevel = 1;
	public static int selectedVehicle = 1;
	public static Vector3 respawnPosition;
	public static Quaternion respawnRotation;
	/// <summary>
	/// Five vehicles; only the first starts unlocked.
	/// </summary>
	public static bool[] UnlockedVehicles = {
		true,
		false,
		false,
		false,
		false
	};

	public static bool[] UnlockedEpisodes = {
		true,
		false,
		false
	};

	public static int currentCameraControl = 1;
	public static int selectedControls = 2;

	public static bool PlaySound = true;
	public static bool PlayMusic = true;

	/// <summary>
	/// Calling Save before Load would write the defaults over any stored values, because every
	/// field is written unconditionally.
	/// </summary>
	public static void Save ()
	{
		SecPlayerPrefs.SecurePlayerPrefs.SetInt ("selectedControls", selectedControls);
		SecPlayerPrefs.SecurePlayerPrefs.SetBool ("isIgnoreAds", isIgnoreAds);
		for (int i = 0; i < UnlockedEpisodes.Length; i++) {
			SecPlayerPrefs.SecurePlayerPrefs.SetBool ("UnlockedEpisodes" + i, UnlockedEpisodes [i]);
		}

		for (int i = 0; i < UnlockedVehicles.Length; i++) {
			SecPlayerPrefs.SecurePlayerPrefs.SetBool ("UnlockedVehicles" + i, UnlockedVehicles [i]);
		}

		for (int i = 0; i < UnlockedLevels.Length; i++) {
			SecPlayerPrefs.SecurePlayerPrefs.SetInt ("UnlockedLevels" + i, UnlockedLevels [i]);
		}

		SecPlayerPrefs.SecurePlayerPrefs.SetBool ("PlayMusic", PlayMusic);
		SecPlayerPrefs.SecurePlayerPrefs.SetBool ("PlaySound", PlaySound);
		SecPlayerPrefs.SecurePlayerPrefs.SetInt ("currentCameraControl", currentCameraControl);
		SecPlayerPrefs.SecurePlayerPrefs.SetInt ("selectedEpisode", selectedEpisode);
		SecPlayerPrefs.SecurePlayerPrefs.SetBool ("RateUsDone", RateUsDone);
		// Flushes the values written above to storage.
		SecPlayerPrefs.SecurePlayerPrefs.Save ();
	}

	public static void Load ()
	{
		selectedControls = SecPlayerPrefs.SecurePlayerPrefs.GetInt ("selectedControls", selectedControls);
		isIgnoreAds = SecPlayerPrefs.SecurePlayerPrefs.GetBool ("isIgnoreAds", isIgnoreAds);
		for (int i = 0; i < UnlockedVehicles.Length; i++) {
			UnlockedVehicles [i] = SecPlayerPrefs.SecurePlayerPrefs.GetBool ("UnlockedVehicles" + i, UnlockedVehicles [i]);
		}

		for (int i = 0; i < UnlockedEpisodes.Length; i++) {
			UnlockedEpisodes [i] = SecPlayerPrefs.SecurePlayerPrefs.GetBool ("UnlockedEpisodes" + i, UnlockedEpisodes [i]);
		}

		// If an array grows, entries with no stored key keep their default values.
		for (int i = 0; i < UnlockedLevels.Length; i++) {
			UnlockedLevels [i] = SecPlayerPrefs.SecurePlayerPrefs.GetInt ("UnlockedLevels" + i, UnlockedLevels [i]);
		}

		PlaySound = SecPlayerPrefs.SecurePlayerPrefs.GetBool ("PlaySound", PlaySound);
		PlayMusic = SecPlayerPrefs.SecurePlayerPrefs.GetBool ("PlayMusic", PlayMusic);
		currentCameraControl = SecPlayerPrefs.SecurePlayerPrefs.GetInt ("currentCameraControl", currentCameraControl);
		selectedEpisode = SecPlayerPrefs.SecurePlayerPrefs.GetInt ("selectedEpisode", selectedEpisode);
		RateUsDone = SecPlayerPrefs.SecurePlayerPrefs.GetBool ("RateUsDone", RateUsDone);
	}
}
