using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, from a fresh engine, fresh statics and a prefs file of the
/// test's own, and plays typed lines through the example's host.
/// </summary>
public abstract class GameTest
{
    protected GameHost host;
    protected string prefs;

    // A new start of the game, on a new prefs file holding what was saved before and the given lines.
    protected string Launch(params string[] savedLines)
    {
        Engine.Reset();
        string next = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
        File.WriteAllLines(next, (prefs != null && File.Exists(prefs) ? File.ReadAllLines(prefs) : new string[0]).Concat(savedLines));
        prefs = next;
        Environment.SetEnvironmentVariable("SECURE_PREFS_FILE", prefs);
        Environment.SetEnvironmentVariable("TAPDAQ_NO_FILL", null);
        UserPrefs.FirstLaunch = true;
        UserPrefs.RateUsDone = UserPrefs.isIgnoreAds = false;
        UserPrefs.PlaySound = UserPrefs.PlayMusic = true;
        UserPrefs.UnlockedLevels = new[] { 1, 1, 1 };
        UserPrefs.UnlockedVehicles = new[] { true, false, false, false, false };
        UserPrefs.UnlockedEpisodes = new[] { true, false, false };
        UserPrefs.selectedEpisode = UserPrefs.selectedLevel = UserPrefs.selectedVehicle = UserPrefs.currentCameraControl = 1;
        UserPrefs.selectedControls = 2;
        TapdaqEventListener.INTERSTITIAL_AD_STATE = TapdaqEventListener.INTERSTITIAL_STATES.NONE;
        TapdaqEventListener.REWARDED_VIDEO_STATE = TapdaqEventListener.REWARDED_VIDEO_STATES.NONE;
        host = new GameHost();
        return host.Start();
    }

    protected string Play(params string[] lines)
    {
        return string.Join("\n", lines.Select(host.Run));
    }

    // Starts a level from the main menu with the first vehicle, and runs until it has begun.
    protected string StartLevel(int level, int unlocked)
    {
        Launch("UnlockedLevels0=" + unlocked);
        string screens = Play("OnClickStartButton", "Next", "OnClickLevel " + level);
        host.Wait(2.7f);
        return screens + host.Screen();
    }

    protected static bool Visible(string name)
    {
        return Engine.Objects.Any(go => go.name == name && go.activeInHierarchy);
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType(typeof(T)) as T;
    }

    protected static MenusManager.GameStates State
    {
        get { return MenusManager.Instance.currentGameState; }
    }

    protected string Saved
    {
        get { return File.ReadAllText(prefs); }
    }
}
