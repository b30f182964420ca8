/*
 * Fixed settings read by the other scripts: scene names looked up by index, the build platform, ad
 * and store identifiers, level counts and a time limit for each level.
 */
using UnityEngine;

public class Constants
{
	/// <summary>
	/// Index 0 is the scene that the level-complete popup's Home button loads.
	/// </summary>
	public static readonly string[] SCENE_NAMES = {
		"MenuScene",
		"GameplayScene",
		""
	};

	public const BuildPlatforms buildPlatform = BuildPlatforms.GooglePlayStore;

	public const string INAPP_CURRENCY = "USD";

	public const string INTERSTITIAL_ID_IOS = "0";
	public const string INTERSTITIAL_ID_IOS_VIDEO = "0";
	
	public const string INTERSTITIAL_ID_ANDROID = "0";
	public const string INTERSTITIAL_ID_ANDROID_VIDEO = "0";

	public const string FACEBOOK_LINK = "http://www.facebook.com/priderix";
	public const string TWITTER_LINK = "http://www.twitter.com/PrideRixGames";

	public const string AMAZON_RATEUS_LINK = "amzn://apps/android?p=com.priderix.carstunts2017";
	public const string IOS_RATEUS_LINK = "itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=000000000?at=AFFILIATE_TOKEN";
	public const string ANDROID_RATEUS_LINK = "market://details?id=com.priderix.carstunts2017";

	public const string ANDROID_MOREGAMES_LINK = "market://search?q=pub: PrideRix";

	/// <summary>
	/// The level-complete popup compares UserPrefs.selectedLevel with this value. Next advances the
	/// level and its button shows only while the level is below 10.
	/// </summary>
	public const int levelsPerEpisode = 10;

	public const int totalEpisodes = 1;

	public const int totalLevels = 10;

	/// <summary>
	/// Countdown in seconds for each level, read at index selectedLevel - 1. For example, level 1
	/// gets 140 s and level 10 gets 70 s.
	/// </summary>
	public static float[] timePerLevel = {
		140.0f,
		140.0f,
		120.0f,
		90.0f,
		90.0f,
		70.0f,
		70.0f,
		70.0f,
		70.0f,
		70.0f
	};
	public const string VIDEO_AD_ZONE = "defaultZone";
	public const string REWARDED_AD_ZONE = "rewardedVideo";
}
