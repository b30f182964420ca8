/*
 * Relays ad SDK callbacks to AdsManager and tracks ad progress in two static state fields.
 * Handlers are attached in OnEnable and removed in OnDisable, so events arrive only while the
 * component is enabled. Each handler picks the ad kind by comparing the event tag with
 * AdsManager's tags. Both the interstitial and video tags update INTERSTITIAL_AD_STATE, and the
 * rewarded-video tag updates REWARDED_VIDEO_STATE. Events whose tag matches none of these are
 * ignored. Load failures and errors go to AdsManager's failure methods, and a validated reward is
 * passed on as a shown video.
 */
using UnityEngine;
using Tapdaq;

public class TapdaqEventListener : MonoBehaviour
{
	public enum INTERSTITIAL_STATES
	{
		NONE,
		LOADING,
		LOADED,
		DISPLAYED,
		FAILED,
		CLOSED
	}

	public enum REWARDED_VIDEO_STATES
	{
		NONE,
		LOADING,
		LOADED,
		DISPLAYED,
		FAILED,
		RECIEVED_REWARD,
		CLOSED
	}

	/// <summary>
	/// Static, so other code can read the current ad state without a reference to this component.
	/// </summary>
	public static INTERSTITIAL_STATES INTERSTITIAL_AD_STATE = INTERSTITIAL_STATES.NONE;
	public static REWARDED_VIDEO_STATES REWARDED_VIDEO_STATE = REWARDED_VIDEO_STATES.NONE;

	private void OnEnable ()
	{
			
		TDCallbacks.TapdaqConfigLoaded += LoadConfig;

		TDCallbacks.AdAvailable += AdAvailable;

		TDCallbacks.AdClosed += AdClosed;
		TDCallbacks.AdNotAvailable += AdNotAvailable;
		TDCallbacks.AdDidDisplay += AdDidDisplay;
		TDCallbacks.AdError += AdError;
		TDCallbacks.AdWillDisplay += AdWillDisplay;

		//REWARD VIDEO
		TDCallbacks.RewardVideoValidated += RewardVideoValidated;
	}

	void OnDisable ()
	{
			
		// Mirrors OnEnable. Without these removals, the SDK's static events would keep calling
		// handlers on a disabled or destroyed listener.
		TDCallbacks.TapdaqConfigLoaded -= LoadConfig;

		TDCallbacks.AdAvailable -= AdAvailable;

		TDCallbacks.AdClosed -= AdClosed;
		TDCallbacks.AdNotAvailable -= AdNotAvailable;
		TDCallbacks.AdDidDisplay -= AdDidDisplay;
		TDCallbacks.AdError -= AdError;
		TDCallbacks.AdWillDisplay -= AdWillDisplay;

		//REWARD VIDEO
		TDCallbacks.RewardVideoValidated -= RewardVideoValidated;
	}

	void LoadConfig ()
	{
		// Tells AdsManager the SDK configuration has arrived.
		AdsManager.Instance.SdkLoaded ();
	}

	void AdAvailable (TDAdEvent e)
	{
		// A native ad counts only when its tag matches CPTag; any other native tag is ignored.
		if (e.adType.Equals ("NATIVE_AD")) {
			if (e.tag.Equals (AdsManager.Instance.CPTag)) {
				Debug.Log (
					"TapdaqEventListener: CP Loaded, tag:" + e.tag
				);
				AdsManager.Instance.CPLoaded ();
			}
		} else {
			if (e.tag.Equals (AdsManager.Instance.InterstitialTag)) {
				Debug.Log ("TapdaqEventListener: INTERSTITIAL Loaded");
				INTERSTITIAL_AD_STATE = INTERSTITIAL_STATES.LOADED;
			} else if (e.tag.Equals (AdsManager.Instance.VideoTag)) {
				Debug.Log ("TapdaqEventListener: VIDEO Loaded");
				INTERSTITIAL_AD_STATE = INTERSTITIAL_STATES.LOADED;
			} else if (e.tag.Equals (AdsManager.Instance.RewardedVideoTag)) {
				Debug.Log ("TapdaqEventListener: REWARD_AD Loaded");
				REWARDED_VIDEO_STATE = REWARDED_VIDEO_STATES.LOADED;
				// A rewarded video is shown as soon as it has loaded, right after its state is set
				// to LOADED.
				AdsManager.Instance.ShowRewardedVideo ();
			}
		}
	}

	/// <summary>
	/// Closing only updates the state; AdsManager is not called here.
	/// </summary>
	void AdClosed (TDAdEvent e)
	{		
		if (e.tag.Equals (AdsManager.Instance.InterstitialTag)) {
			Debug.Log ("TapdaqEventListener: INTERSTITIAL AdClosed");
			INTERSTITIAL_AD_STATE = INTERSTITIAL_STATES.CLOSED;
		} else if (e.tag.Equals (AdsManager.Instance.VideoTag)) {
			Debug.Log ("TapdaqEventListener: VIDEO AdClosed");
			INTERSTITIAL_AD_STATE = INTERSTITIAL_STATES.CLOSED;
		} else if (e.tag.Equals (AdsManager.Instance.RewardedVideoTag)) {
			Debug.Log ("TapdaqEventListener: REWARD_AD AdClosed");
			REWARDED_VIDEO_STATE = REWARDED_VIDEO_STATES.CLOSED;
		}
	}

	/// <summary>
	/// An unavailable ad is handled the same way as an ad error: the state becomes FAILED and
	/// AdsManager is told of the failure.
	/// </summary>
	void AdNotAvailable (TDAdEvent e)
	{		
		if (e.tag.Equals (AdsManager.Instance.InterstitialTag)) {
			Debug.Log ("TapdaqEventListener: INTERSTITIAL AdNotAvailable");
			INTERSTITIAL_AD_STATE = INTERSTITIAL_STATES.FAILED;
			AdsManager.Instance.InterstitialFailedToLoad ();
		} else if (e.tag.Equals (AdsManager.Instance.VideoTag)) {
			Debug.Log ("TapdaqEventListener: VIDEO AdNotAvailable");
			INTERSTITIAL_AD_STATE = INTERSTITIAL_STATES.FAILED;
			AdsManager.Instance.InterstitialFailedToLoad ();
		} else if (e.tag.Equals (AdsManager.Instance.RewardedVideoTag)) {
			Debug.Log ("TapdaqEventListener: REWARD_AD AdNotAvailable");
			REWARDED_VIDEO_STATE = REWARDED_VIDEO_STATES.FAILED;
			AdsManager.Instance.RewardedVideoFailed ();
		}
	}

	void AdDidDisplay (TDAdEvent e)
	{		
		if (e.tag.Equals (AdsManager.Instance.InterstitialTag)) {
			Debug.Log ("TapdaqEventListener: INTERSTITIAL AdDidDisplay");
			INTERSTITIAL_AD_STATE = INTERSTITIAL_STATES.DISPLAYED;
		} else if (e.tag.Equals (AdsManager.Instance.VideoTag)) {
			Debug.Log ("TapdaqEventListener: VIDEO AdDidDisplay");
			INTERSTITIAL_AD_STATE = INTERSTITIAL_STATES.DISPLAYED;
		} else if (e.tag.Equals (AdsManager.Instance.RewardedVideoTag)) {
			Debug.Log ("TapdaqEventListener: REWARD_AD AdDidDisplay");
			REWARDED_VIDEO_STATE = REWARDED_VIDEO_STATES.DISPLAYED;
		}
	}

	void AdError (TDAdEvent e)
	{		
		if (e.tag.Equals (AdsManager.Instance.InterstitialTag)) {
			Debug.Log ("TapdaqEventListener: INTERSTITIAL AdError");
			INTERSTITIAL_AD_STATE = INTERSTITIAL_STATES.FAILED;
			AdsManager.Instance.InterstitialFailedToLoad ();
		} else if (e.tag.Equals (AdsManager.Instance.VideoTag)) {
			Debug.Log ("TapdaqEventListener: VIDEO AdError");
			INTERSTITIAL_AD_STATE = INTERSTITIAL_STATES.FAILED;
			AdsManager.Instance.InterstitialFailedToLoad ();
		} else if (e.tag.Equals (AdsManager.Instance.RewardedVideoTag)) {
			Debug.Log ("TapdaqEventListener: REWARD_AD AdError");
			REWARDED_VIDEO_STATE = REWARDED_VIDEO_STATES.FAILED;
			AdsManager.Instance.RewardedVideoFailed ();
		}
	}

	/// <summary>
	/// The state is set to LOADED here, not DISPLAYED. DISPLAYED comes from AdDidDisplay, so a
	/// shown ad goes LOADED, DISPLAYED, then CLOSED.
	/// </summary>
	void AdWillDisplay (TDAdEvent e)
	{		
		if (e.tag.Equals (AdsManager.Instance.InterstitialTag)) {
			Debug.Log ("TapdaqEventListener: INTERSTITIAL AdWillDisplay");
			INTERSTITIAL_AD_STATE = INTERSTITIAL_STATES.LOADED;
		} else if (e.tag.Equals (AdsManager.Instance.VideoTag)) {
			Debug.Log ("TapdaqEventListener: VIDEO AdWillDisplay");
			INTERSTITIAL_AD_STATE = INTERSTITIAL_STATES.LOADED;
		} else if (e.tag.Equals (AdsManager.Instance.RewardedVideoTag)) {
			Debug.Log ("TapdaqEventListener: REWARD_AD AdWillDisplay");
			REWARDED_VIDEO_STATE = REWARDED_VIDEO_STATES.LOADED;
		}
	}

	/// <summary>
	/// Only a reward whose tag matches the rewarded-video tag sets RECIEVED_REWARD and notifies
	/// AdsManager.
	/// </summary>
	void RewardVideoValidated (TDVideoReward r)
	{		
		if (r.Tag.Equals (AdsManager.Instance.RewardedVideoTag)) {
			Debug.Log ("TapdaqEventListener: REWARD_AD RewardVideoValidated");
			REWARDED_VIDEO_STATE = REWARDED_VIDEO_STATES.RECIEVED_REWARD;
			AdsManager.Instance.RewardedVideoShown ();
		}
	}
}
