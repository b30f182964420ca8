/*
 * Runs each of the game's jobs end to end on top of GameTest. Every test starts through Launch or
 * StartLevel, drives the game with host commands (button names, "press"/"release" inputs, "wait",
 * "away", "touch" lines) and host.Wait, then checks MenusManager state, which named objects are
 * active, the saved prefs text and the logged screen lines. Launch copies the previous prefs file
 * forward, so a later Launch in the same test sees what was saved before, while setting prefs to
 * null starts over. Timed rules are pinned from both sides, with one wait just short of the delay
 * and one just past it.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// One test for each job of shared/JOBS.md, played as the example plays it.
public class JobTests : GameTest
{
    [Fact]
    public void Launch_LoadsProgressAndShowsMainMenuWithMusicAndCrossPromo()
    {
        // The extra line is appended to a fresh prefs file before start, so launch must read it
        // back as UnlockedLevels[0] = 4; the other checks pin the main menu state, its music, the
        // GameStart analytics line, the menu cross promo, and a vehicle menu that exists but is
        // hidden.
        string screen = Launch("UnlockedLevels0=4");

        Assert.Equal(4, UserPrefs.UnlockedLevels[0]);
        Assert.Equal(MenusManager.GameStates.MainMenu, State);
        Assert.True(Visible("MainMenu"));
        Assert.Equal("MainMenuMusic", SoundManager.Instance.BackgroundMusic.clip.name);
        Assert.True(SoundManager.Instance.BackgroundMusic.isPlaying);
        Assert.Contains("GameAnalytics: design GameStart", screen);
        Assert.True(AdsManager.Instance.menuCPGameobject.activeSelf);
        Assert.NotNull(AdsManager.Instance.menuCPImage.sprite);
        Assert.NotNull(MenusManager.Instance.VehicleSelecionMenu);
        Assert.False(MenusManager.Instance.VehicleSelecionMenu.activeSelf);
    }

    [Fact]
    public void MainMenu_ButtonsOpenPagesRateAndQuit()
    {
        // At the default UnlockedLevels of 1 the rate button stays hidden; the second Launch adds
        // UnlockedLevels0=3, which shows it.
        Launch();
        Assert.False(Visible("RateUs"));
        Launch("UnlockedLevels0=3");
        Assert.True(Visible("RateUs"));

        string screens = Play("RateUs", "MoreGames", "Facebook", "Twitter");
        Assert.Contains("Application.OpenURL: " + Constants.ANDROID_RATEUS_LINK, screens);
        Assert.Contains("Application.OpenURL: " + Constants.ANDROID_MOREGAMES_LINK, screens);
        Assert.Contains("Application.OpenURL: " + Constants.FACEBOOK_LINK, screens);
        Assert.Contains("Application.OpenURL: " + Constants.TWITTER_LINK, screens);
        // Clicking RateUs must save RateUsDone=1; the next bare Launch carries that file forward,
        // so UnlockedLevels0=3 is still there, yet the button must now stay hidden.
        Assert.Contains("RateUsDone=1", Saved);
        Launch();
        Assert.False(Visible("RateUs"));

        Play("OnClickStartButton");
        Assert.Equal(MenusManager.GameStates.VehicleSelecionMenu, State);
        // Back from vehicle selection returns to the main menu, whose Exit must both log
        // Application.Quit and set Engine.quit.
        Assert.Contains("Application.Quit", Play("Back", "Exit"));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void VehicleSelection_BrowsesUnlocksByVideoAndPicks()
    {
        Launch();
        // Only vehicle 1 is unlocked at launch, so one NavRight shows Vehicle2 under the lock
        // screen with NavLeft available; three more reach Vehicle5, the fifth and last, where
        // NavRight is hidden.
        Play("OnClickStartButton", "NavRight");
        Assert.True(Visible("Vehicle2") && Visible("LockScreen") && Visible("NavLeft"));
        Play("NavRight", "NavRight", "NavRight");
        Assert.True(Visible("Vehicle5") && !Visible("Vehicle4") && !Visible("NavRight"));

        Play("Next");
        Assert.True(Visible("UnlockVehiclePopup"));
        // Declining the popup and pressing Next again must reopen it; watching the video then
        // unlocks index 4, the fifth vehicle.
        Play("OnClickNo", "Next", "OnClickWatchVideo");
        Assert.True(UserPrefs.UnlockedVehicles[4]);
        Assert.False(Visible("LockScreen"));

        // With TAPDAQ_NO_FILL set, a video for Vehicle4 must give the no-video popup and leave
        // UnlockedVehicles[3] false; the next Launch sets the variable back to null.
        Environment.SetEnvironmentVariable("TAPDAQ_NO_FILL", "1");
        Play("NavLeft", "Next", "OnClickWatchVideo");
        Assert.True(Visible("NoVideoAvailablePopup"));
        Assert.False(UserPrefs.UnlockedVehicles[3]);

        // Returning to the now unlocked Vehicle5 and pressing Next selects it and opens level
        // selection; its unlock must be saved as UnlockedVehicles4=1.
        Play("OnClickOkNoVideoAvailable", "NavRight", "Next");
        Assert.Equal(MenusManager.GameStates.LevelSelectionMenu, State);
        Assert.Equal(5, UserPrefs.selectedVehicle);
        Assert.Contains("UnlockedVehicles4=1", Saved);
        Play("Back", "Back");
        Assert.Equal(MenusManager.GameStates.MainMenu, State);
    }

    [Fact]
    public void LevelSelection_LocksFollowUnlocksAndLevelsStartAfterAnAd()
    {
        StartLevel(1, 3);
        // Leaves the started level through pause and Home, then reopens level selection with
        // UnlockedLevels[0] still at 3.
        Play("OnClickPause", "Home", "OnClickStartButton", "Next");
        LevelSelectionMenuListener menu = Find<LevelSelectionMenuListener>();
        // With three levels unlocked, the first two of the first four lock sprites are hidden and
        // the next two shown.
        Assert.Equal(new[] { false, false, true, true }, menu.LockedSprites.Take(4).Select(l => l.activeSelf));

        // Level 5 must give PreviousLevelLockedPopup, while level 4 offers an unlock by video; the
        // video raises UnlockedLevels[0] from 3 to 4 and must hide LockedSprites[2], which was
        // shown before.
        Play("OnClickLevel 5");
        Assert.True(Visible("PreviousLevelLockedPopup"));
        Play("OnClickOkNoVideoAvailable", "OnClickLevel 4");
        Assert.True(Visible("UnlockLevelPopup"));
        Play("OnClickWatchVideo");
        Assert.Equal(4, UserPrefs.UnlockedLevels[0]);
        Assert.False(menu.LockedSprites[2].activeSelf);

        Play("Back");
        Assert.Equal(MenusManager.GameStates.VehicleSelecionMenu, State);
        // Starting unlocked level 2 must show an interstitial and go to LoadingMenu with
        // selectedLevel set to 2.
        string screen = Play("Next", "OnClickLevel 2");
        Assert.Contains("Tapdaq: showing INTERSTITIAL", screen);
        Assert.Equal(MenusManager.GameStates.LoadingMenu, State);
        Assert.Equal(2, UserPrefs.selectedLevel);
    }

    [Fact]
    public void Loading_OpensGameplayTwoSecondsAfterTheSceneIsReady()
    {
        Launch();
        Play("OnClickStartButton", "Next", "OnClickLevel 1");
        Assert.True(Visible("LoadingMenu"));
        // No GameplayManager may exist 1.7 s after the level click, and one must exist by 2.0 s,
        // together with the Gameplay state.
        host.Wait(1.7f);
        Assert.Null(Find<GameplayManager>());
        host.Wait(0.3f);
        Assert.NotNull(Find<GameplayManager>());
        Assert.Equal(MenusManager.GameStates.Gameplay, State);
    }

    [Fact]
    public void LevelStart_PlacesChosenCarAtLevelStartWithCameraFogMusicAndTimer()
    {
        // Launch selects vehicle 1, so the car must be Car1, placed at levels[2], the zero-based
        // entry for level 3; positions are compared through ToString because Vector3 defines no ==
        // here.
        string screens = StartLevel(3, 3);

        VehicleParent car = Find<VehicleParent>();
        Assert.Equal("Car1", car.gameObject.name);
        Assert.Equal(Find<GameplayManager>().levels[2].startPosition.position.ToString(), car.transform.position.ToString());
        // The camera must start 1 to 15 units from the car, and after the car is lifted 50 units
        // the same offset, to two decimals, must hold 0.1 s later.
        Vector3 offset = Camera.main.transform.position - car.transform.position;
        Assert.InRange(offset.magnitude, 1f, 15f);
        car.transform.position += Vector3.up * 50f;
        host.Wait(0.1f);
        Assert.Equal(offset.ToString(), (Camera.main.transform.position - car.transform.position).ToString());
        Assert.True(RenderSettings.fog);
        // Gameplay music plays at volume 0.7 and must be back at 1 after Home; level 3's timer
        // starts at 1 : 59.
        Assert.Equal(0.7f, SoundManager.Instance.BackgroundMusic.volume);
        Assert.Contains("GameAnalytics: progression Start LevelStart:World1:LevelNo3", screens);
        Assert.Equal("1 : 59", Find<HudMenuEventListener>().timerLbl.text);

        Play("OnClickPause", "Home");
        Assert.Equal(1f, SoundManager.Instance.BackgroundMusic.volume);
    }

    [Fact]
    public void Driving_HudButtonsDriveTheCarLightsBlurCameraAndRespawn()
    {
        StartLevel(1, 1);
        VehicleParent car = Find<VehicleParent>();
        CarLights lights = car.GetComponent<CarLights>();

        // Each press sets one input and each release clears it: accel gives accelInput 1, left
        // steerInput -1, right steerInput 1; tuples let both values be checked in one assert.
        Play("press accel", "press left");
        Assert.Equal((1f, -1f), (car.accelInput, car.steerInput));
        Play("release accel", "release left", "press right");
        Assert.Equal((0f, 1f), (car.accelInput, car.steerInput));
        Play("release right", "press reverse");
        // reverse drives brakeInput to 1 and shows the reverse lights, while brake uses
        // ebrakeInput instead, leaving brakeInput at 0 and switching from reverse lights to brake
        // lights.
        Assert.Equal((1f, 0f), (car.brakeInput, car.steerInput));
        Assert.True(lights.ReverseLights.activeSelf);
        Play("release reverse", "press brake");
        Assert.Equal((0f, 1f), (car.brakeInput, car.ebrakeInput));
        Assert.True(lights.BrakeLights.activeSelf && !lights.ReverseLights.activeSelf);
        Play("release brake", "press boost");
        // boost must also press the accelerator, give the car forward speed (a positive dot of
        // velocity with forward) and enable motion blur; releasing it must undo all three.
        Assert.True(car.boostButton && car.accelInput == 1f && Vector3.Dot(car.rb.velocity, car.transform.forward) > 0);
        Assert.True(Camera.main.GetComponent<UnityStandardAssets.ImageEffects.MotionBlur>().enabled);
        Play("release boost");
        Assert.False(car.boostButton || car.accelInput != 0f || lights.BrakeLights.activeSelf);
        Assert.False(Camera.main.GetComponent<UnityStandardAssets.ImageEffects.MotionBlur>().enabled);

        // Launch sets currentCameraControl to 1, so one OnClickCamera must step it to 2 and save
        // it straight away.
        Play("OnClickCamera");
        Assert.Equal(2, UserPrefs.currentCameraControl);
        Assert.Contains("currentCameraControl=2", Saved);

        Vector3 start = car.transform.position;
        // The car is pushed 30 units forward, and respawn must put it back on its start within 0.3
        // s.
        car.transform.position += Vector3.forward * 30f;
        Play("OnClickRespawn", "wait 0.3");
        Assert.Equal(start.ToString(), car.transform.position.ToString());
    }

    [Fact]
    public void Timer_CountsDownAndFailsTheLevelAtZero()
    {
        // Counting from when StartLevel returns, level 10's timer reads 1 : 00 at 9 s, 0 : 59 at
        // 10 s and 0 : 00 at 69 s; by 71.4 s the level has failed and the display has stayed at 0
        // : 00.
        StartLevel(10, 10);
        UnityEngine.UI.Text timer = Find<HudMenuEventListener>().timerLbl;
        host.Wait(9f);
        Assert.Equal("1 : 00", timer.text);
        host.Wait(1f);
        Assert.Equal("0 : 59", timer.text);
        host.Wait(59f);
        Assert.Equal("0 : 00", timer.text);
        host.Wait(2.4f);
        Assert.Equal(MenusManager.GameStates.LevelFailPopup, State);
        Assert.Equal("0 : 00", timer.text);
    }

    [Fact]
    public void Finish_UnlocksNextLevelAndOpensCompletePopupTwoSecondsLater()
    {
        // Finishing level 2 with two unlocked must raise UnlockedLevels[0] to 3 at once; the
        // complete popup must be absent at 1.7 s and present by 1.9 s, with the jingle, the
        // Complete analytics line and the level cross promo.
        StartLevel(2, 2);
        string screens = Play("finish");
        Assert.Equal(3, UserPrefs.UnlockedLevels[0]);
        host.Wait(1.7f);
        Assert.Equal(MenusManager.GameStates.Gameplay, State);
        host.Wait(0.2f);
        screens += host.Screen();
        Assert.Equal(MenusManager.GameStates.LevelCompletePopup, State);
        Assert.Contains("AudioSource.PlayOneShot: LevelCompleteJingle", screens);
        Assert.Contains("GameAnalytics: progression Complete LevelComplete:World1:LevelNo2", screens);
        Assert.True(AdsManager.Instance.LevelCPGameobject.activeSelf);
    }

    [Fact]
    public void Crash_RespawnsOnEarlyLevelsAndBlowsUpTheCarLater()
    {
        // On level 1 a crash must return the car to its start within a second and keep play going;
        // on level 3 the same crash must blow the car up instead.
        StartLevel(1, 1);
        VehicleParent car = Find<VehicleParent>();
        Vector3 start = car.transform.position;
        car.transform.position += Vector3.forward * 30f;
        Play("crash", "wait 1");
        Assert.Equal(start.ToString(), car.transform.position.ToString());
        Assert.Equal(MenusManager.GameStates.Gameplay, State);

        StartLevel(3, 3);
        car = Find<VehicleParent>();
        CarBlast blast = car.GetComponent<CarBlast>();
        string screens = Play("crash", "wait 0.5");
        Assert.Contains("AudioSource.PlayOneShot: Explosion", screens);
        Assert.True(blast.Fire.activeSelf && blast.Smoke.activeSelf);
        // Every detachable part must be unparented and moving; 3 s later each must be destroyed,
        // which UnityEngine.Object's == counts as null.
        Assert.All(blast.DetachableObjects, part => Assert.True(part.transform.parent == null && part.GetComponent<Rigidbody>().velocity.magnitude > 0));
        host.Wait(3f);
        Assert.All(blast.DetachableObjects, part => Assert.True(part == null));
        Assert.Equal(MenusManager.GameStates.LevelFailPopup, State);
        // Retry must destroy the old car; == is used instead of Assert.Null because a destroyed
        // object is still a non-null reference.
        Play("Retry", "wait 1");
        Assert.True(car == null);
    }

    [Fact]
    public void Pause_FreezesAppliesSoundSettingOnCloseAndOffersResumeRestartHome()
    {
        StartLevel(1, 3);
        Play("OnClickPause");
        // Pause freezes time and audio; OnClickSoundOn swaps its button for OnClickSoundOff, and
        // Resume restores time but keeps audio paused, saves PlaySound=0 and shows an ad.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(AudioListener.pause);
        Play("OnClickSoundOn");
        Assert.True(Visible("OnClickSoundOff"));
        string screen = Play("Resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(AudioListener.pause);
        Assert.Contains("PlaySound=0", Saved);
        Assert.Contains("Tapdaq: showing", screen);
        Assert.Equal(MenusManager.GameStates.Gameplay, State);

        // OnClickSoundOff in a second pause must unpause audio, and Restart goes to LoadingMenu;
        // 2.2 s later the pause menu is used again to go Home.
        Play("OnClickPause", "OnClickSoundOff", "Restart");
        Assert.False(AudioListener.pause);
        Assert.Equal(MenusManager.GameStates.LoadingMenu, State);
        host.Wait(2.2f);
        Play("OnClickPause", "Home");
        Assert.Equal(MenusManager.GameStates.MainMenu, State);
    }

    [Fact]
    public void LevelComplete_NextRestartHomeAndFreezeAfterOnePointFiveSeconds()
    {
        // Finishing the last level leaves UnlockedLevels[0] at 10 and hides Next; time must still
        // run 3.2 s after finish and be frozen, with audio paused, by 3.4 s.
        StartLevel(10, 10);
        Play("finish", "wait 2");
        Assert.Equal(10, UserPrefs.UnlockedLevels[0]);
        Assert.False(Visible("Next"));
        host.Wait(1.2f);
        Assert.Equal(1f, Time.timeScale);
        host.Wait(0.2f);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(AudioListener.pause);

        Play("Home");
        Assert.Equal(MenusManager.GameStates.MainMenu, State);
        // Level 9 does show Next, which must select level 10 and load it; that third finish is
        // answered with LaterRateUs, and Restart must still reach LoadingMenu.
        Play("OnClickStartButton", "Next", "OnClickLevel 9", "wait 2.7", "finish", "wait 2");
        Assert.True(Visible("Next"));
        Play("Next");
        Assert.Equal(10, UserPrefs.selectedLevel);
        Assert.Equal(MenusManager.GameStates.LoadingMenu, State);
        Play("wait 2.7", "finish", "wait 2", "LaterRateUs", "Restart");
        Assert.Equal(MenusManager.GameStates.LoadingMenu, State);
    }

    [Fact]
    public void LevelFail_LogsFailFreezesAfterTwoPointTwoSecondsAndOffersRetryHome()
    {
        StartLevel(3, 3);
        // A level 3 crash must reach the fail popup within 2 s with the Fail analytics line; time
        // still runs 3.9 s after the crash and is frozen by 4.1 s, and Retry reloads the level.
        string screens = Play("crash", "wait 2");
        Assert.Equal(MenusManager.GameStates.LevelFailPopup, State);
        Assert.Contains("GameAnalytics: progression Fail LevelFail:World1:LevelNo3", screens);
        host.Wait(1.9f);
        Assert.Equal(1f, Time.timeScale);
        host.Wait(0.2f);
        Assert.Equal(0f, Time.timeScale);
        Play("Retry");
        Assert.Equal(MenusManager.GameStates.LoadingMenu, State);
        host.Wait(2.2f);
        Play("crash", "wait 2", "Home");
        Assert.Equal(MenusManager.GameStates.MainMenu, State);
    }

    [Fact]
    public void RateUs_YesOpensStoreMarksRatedAndEveryAnswerReturnsToCompletePopup()
    {
        StartLevel(1, 1);
        // RateUsPopup is reached by re-entering LevelCompletePopup up to three times; every answer
        // must lead back to LevelCompletePopup, and only YesRateUs opens a market URL and sets
        // RateUsDone, which is checked after each answer, so No and Later must leave it false.
        foreach (string answer in new[] { "NoRateUs", "LaterRateUs", "YesRateUs" })
        {
            for (int i = 0; i < 3 && State != MenusManager.GameStates.RateUsPopup; i++)
                MenusManager.Instance.ChangeState(MenusManager.GameStates.LevelCompletePopup);
            Assert.True(Visible("RateUsPopup"));
            string screen = Play(answer);
            Assert.Equal(MenusManager.GameStates.LevelCompletePopup, State);
            Assert.Equal(answer == "YesRateUs", screen.Contains("Application.OpenURL: market://details"));
            Assert.Equal(answer == "YesRateUs", UserPrefs.RateUsDone);
        }
    }

    [Fact]
    public void Ads_LoadedWhenPlayStartsAndShownOnReturnAfterTwentySecondsAway()
    {
        // Starting play must load an interstitial; coming back after 0.1 s away shows none, while
        // after 20.5 s away one must show.
        StartLevel(1, 1);
        Assert.Equal(TapdaqEventListener.INTERSTITIAL_STATES.LOADED, TapdaqEventListener.INTERSTITIAL_AD_STATE);
        Assert.DoesNotContain("Tapdaq: showing", Play("away 0.1"));
        Assert.Contains("Tapdaq: showing INTERSTITIAL", Play("away 20.5"));
    }

    [Fact]
    public void CrossPromo_ShowsOnMenusAndLevelPromoCloseAndInstall()
    {
        // Two unlocked levels make level 2 startable; the menu cross promo shows on level
        // selection and must hide once the level starts.
        Launch("UnlockedLevels0=2");
        Play("OnClickStartButton", "Next");
        Assert.True(AdsManager.Instance.menuCPGameobject.activeSelf);
        Play("OnClickLevel 2");
        Assert.False(AdsManager.Instance.menuCPGameobject.activeSelf);
        host.Wait(2.2f);
        // After a finish the level cross promo must be filled with both images, a title and a
        // description, and HideCP hides it.
        Play("finish", "wait 2");
        AdsManager ads = AdsManager.Instance;
        Assert.True(ads.LevelCPGameobject.activeSelf);
        Assert.NotNull(ads.LevelCPLargeImg.sprite);
        Assert.NotNull(ads.LevelCPIcon.sprite);
        Assert.False(string.IsNullOrEmpty(ads.cpAppTitle.text) || string.IsNullOrEmpty(ads.cpAppDescription.text));
        Play("HideCP");
        Assert.False(ads.LevelCPGameobject.activeSelf);

        Play("Home");
        Assert.True(ads.menuCPGameobject.activeSelf);
        // Home brings the menu promo back; OnClickInstallNow must log a native ad click and hide
        // both promos.
        Assert.Contains("Tapdaq: native ad click", Play("OnClickInstallNow"));
        Assert.False(ads.menuCPGameobject.activeSelf || ads.LevelCPGameobject.activeSelf);
    }

    [Fact]
    public void SavedProgress_SurvivesARestartAndUnsavedKeysKeepDefaults()
    {
        Launch();
        // Values set in code and written with UserPrefs.Save must come back on the next Launch,
        // which reads the carried-forward file; UnlockedVehicles[3] was never set and stays false.
        UserPrefs.UnlockedVehicles[2] = true;
        UserPrefs.UnlockedLevels[0] = 6;
        UserPrefs.PlaySound = false;
        UserPrefs.currentCameraControl = 3;
        UserPrefs.RateUsDone = true;
        UserPrefs.Save();
        Launch();
        Assert.True(UserPrefs.UnlockedVehicles[2]);
        Assert.False(UserPrefs.UnlockedVehicles[3]);
        Assert.Equal((6, false, 3, true), (UserPrefs.UnlockedLevels[0], UserPrefs.PlaySound, UserPrefs.currentCameraControl, UserPrefs.RateUsDone));

        // With prefs null, Launch writes a file holding only UnlockedLevels0=5, so keys absent
        // from it keep the values Launch assigns: selectedControls 2 and the first vehicle
        // unlocked.
        prefs = null;
        Launch("UnlockedLevels0=5");
        Assert.Equal((5, 2, true), (UserPrefs.UnlockedLevels[0], UserPrefs.selectedControls, UserPrefs.UnlockedVehicles[0]));
    }

    [Fact]
    public void Sound_MenuMusicKeptGameplayMusicRestartedSilentLoadingAndJingles()
    {
        Launch();
        AudioSource music = SoundManager.Instance.BackgroundMusic;
        // The music is stopped by hand first, so MainMenuMusic playing at level selection shows it
        // is started again on the way there.
        music.Stop();
        Play("OnClickStartButton", "Next");
        Assert.Equal(("MainMenuMusic", true), (music.clip.name, music.isPlaying));
        // Loading is silent and GameplayMusic must play 2.2 s later; Pause then Resume restarts
        // music stopped by hand, sound turned off keeps AudioListener paused after Resume, and a
        // finish stops the music.
        Play("OnClickLevel 1");
        Assert.False(music.isPlaying);
        host.Wait(2.2f);
        Assert.Equal(("GameplayMusic", true), (music.clip.name, music.isPlaying));
        music.Stop();
        Play("OnClickPause", "Resume");
        Assert.True(music.isPlaying);
        Play("OnClickPause", "OnClickSoundOn", "Resume");
        Assert.True(AudioListener.pause);
        Play("finish", "wait 2");
        Assert.False(music.isPlaying);
    }

    [Fact]
    public void TouchCamera_PansWithOneFingerAndPinchZoomsAndRotatesWithTwo()
    {
        Launch();
        TouchCamera touch = Find<TouchCamera>();
        Camera cam = touch.GetComponent<Camera>();
        // A one-finger drag of 50 pixels to the right must move the camera to x = -50 * 5 / 720 *
        // 2, about -0.694, to three places.
        Play("touch 100 100", "touch 150 100");
        Assert.Equal(-50f * 5f / 720f * 2f, touch.transform.position.x, 3);

        // Spreading two fingers from 100 to 200 pixels apart must give orthographicSize 2.5;
        // turning the pair from horizontal to vertical at the same 200-pixel gap must give
        // |rotation.z| = sin(π/4), about 0.707, the value for a 90-degree turn about z in either
        // direction, and must leave the zoom alone.
        Play("touch 600 360 700 360", "touch 550 360 750 360");
        Assert.Equal(2.5f, cam.orthographicSize, 3);
        Play("touch 650 260 650 460");
        Assert.Equal(Math.Sin(Math.PI / 4), Math.Abs(touch.transform.rotation.z), 3);
        Assert.Equal(2.5f, cam.orthographicSize, 3);
        Vector3 before = touch.transform.position;
        // Going back to a single finger must not move the camera.
        Play("touch 650 260");
        Assert.Equal(before.ToString(), touch.transform.position.ToString());
    }
}
