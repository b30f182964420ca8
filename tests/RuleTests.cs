/*
 * xUnit tests that drive the game through the GameTest host and check the menu, level-end, ad,
 * rewarded-video and singleton rules. Each test begins with Launch, StartLevel or Engine.Reset.
 * Input goes in through ChangeState, Play commands or direct manager calls. Time advances with
 * host.Wait or Engine.Frame. Results are read back through State, Visible, UserPrefs, the Tapdaq
 * listener state and logged text.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on.
public class RuleTests : GameTest
{
    [Fact]
    public void ChangeState_SwapsEveryThirdCompletionForRateUs_AndPreviousMenuGoesOneStepBack()
    {
        Launch();
        MenusManager menus = MenusManager.Instance;
        // The first two completions stay on LevelCompletePopup, and the third is replaced by
        // RateUsPopup.
        menus.ChangeState(MenusManager.GameStates.LevelCompletePopup);
        menus.ChangeState(MenusManager.GameStates.LevelCompletePopup);
        Assert.Equal(MenusManager.GameStates.LevelCompletePopup, State);
        menus.ChangeState(MenusManager.GameStates.LevelCompletePopup);
        Assert.Equal(MenusManager.GameStates.RateUsPopup, State);
        Assert.True(Visible("RateUsPopup") && !Visible("LevelCompletePopup"));
        // PreviousMenu returns to the popup that RateUsPopup replaced, hiding RateUsPopup.
        menus.PreviousMenu();
        Assert.Equal(MenusManager.GameStates.LevelCompletePopup, State);
        Assert.True(Visible("LevelCompletePopup") && !Visible("RateUsPopup"));

        menus.ChangeState(MenusManager.GameStates.MainMenu);
        menus.ChangeState(MenusManager.GameStates.VehicleSelecionMenu);
        menus.PreviousMenu();
        Assert.True(Visible("MainMenu") && !Visible("VehicleSelectionMenu"));
        // Only one step back is kept, so a second PreviousMenu goes forward to VehicleSelecionMenu
        // again rather than further back.
        menus.PreviousMenu();
        Assert.Equal(MenusManager.GameStates.VehicleSelecionMenu, State);
    }

    [Fact]
    public void LevelEnd_ReplayUnlocksNothing_AndOnlyTheFirstOfFinishAndCrashCounts()
    {
        StartLevel(2, 4);
        // Finish comes first, so the crash after it must not turn the result into a fail. The
        // count stays at 4 because this is a replay.
        Play("finish", "crash", "wait 2.5");
        Assert.Equal(4, UserPrefs.UnlockedLevels[0]);
        Assert.Equal(MenusManager.GameStates.LevelCompletePopup, State);

        StartLevel(3, 3);
        // Here the crash comes first, so the finish after it is ignored and the fail popup shows.
        Play("crash", "finish", "wait 2.5");
        Assert.Equal(3, UserPrefs.UnlockedLevels[0]);
        Assert.Equal(MenusManager.GameStates.LevelFailPopup, State);
    }

    [Fact]
    public void Interstitials_EveryThirdIsAVideo_AndAFailedLoadIsRetriedTenPointFiveSecondsLater()
    {
        Launch();
        AdsManager ads = AdsManager.Instance;
        ads.LoadAd();
        string shown = "";
        // Three displays, one second apart, each followed by 0.1 seconds of captured host output.
        for (int i = 0; i < 3; i++)
        {
            host.Wait(1f);
            ads.DisplayAd();
            shown += host.Run("wait 0.1");
        }
        Assert.Equal(new[] { "INTERSTITIAL", "INTERSTITIAL", "VIDEO" }, Regex.Matches(shown, @"Tapdaq: showing (\w+)").Select(m => m.Groups[1].Value));

        Launch();
        // TAPDAQ_NO_FILL makes the load fail. It is cleared before the retry so that the retry can
        // succeed.
        Environment.SetEnvironmentVariable("TAPDAQ_NO_FILL", "1");
        AdsManager.Instance.LoadAd();
        host.Wait(1f);
        Assert.Equal(TapdaqEventListener.INTERSTITIAL_STATES.FAILED, TapdaqEventListener.INTERSTITIAL_AD_STATE);
        Environment.SetEnvironmentVariable("TAPDAQ_NO_FILL", null);
        // Trace: the state is still FAILED at 9.5 seconds after the failure and LOADED at 10.5.
        host.Wait(9.5f);
        Assert.Equal(TapdaqEventListener.INTERSTITIAL_STATES.FAILED, TapdaqEventListener.INTERSTITIAL_AD_STATE);
        host.Wait(1f);
        Assert.Equal(TapdaqEventListener.INTERSTITIAL_STATES.LOADED, TapdaqEventListener.INTERSTITIAL_AD_STATE);
    }

    [Fact]
    public void RewardedVideo_SuccessAndFailureReachTheCallerOnce()
    {
        Launch();
        Play("OnClickStartButton", "NavRight", "Next", "OnClickWatchVideo");
        Assert.True(UserPrefs.UnlockedVehicles[1]);
        // A late failure callback after a reward must not show the no-video popup.
        AdsManager.Instance.RewardedVideoFailed();
        Assert.False(Visible("NoVideoAvailablePopup"));

        Environment.SetEnvironmentVariable("TAPDAQ_NO_FILL", "1");
        Play("NavRight", "Next", "OnClickWatchVideo", "OnClickOkNoVideoAvailable");
        // A late success callback after a failure must not unlock vehicle 2.
        AdsManager.Instance.RewardedVideoShown();
        Assert.False(UserPrefs.UnlockedVehicles[2]);
    }

    [Fact]
    public void Singleton_ReadBeforeItsAwakeKeepsTheSceneObject()
    {
        Engine.Reset();
        // LevelFailEventListener's object is created before GAManager's object. The singleton must
        // still resolve to the scene object named GAManager after two frames.
        Engine.scenes["ReadBeforeAwake"] = () =>
        {
            new GameObject("LevelFailPopup").AddComponent<LevelFailEventListener>();
            new GameObject("GAManager").AddComponent<GAManager>();
        };
        UnityEngine.SceneManagement.SceneManager.LoadScene("ReadBeforeAwake");
        Engine.Frame(0.1f);
        Engine.Frame(0.1f);
        Assert.Equal("GAManager", GAManager.Instance.gameObject.name);
    }
}
