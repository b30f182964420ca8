using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Does the engine's part: registers the two scenes and the prefabs with their fields wired as the
/// scene files would, runs frames, delivers taps, presses and physics reports, and prints the screen.
/// Buttons are objects named after their handler, with its argument when it takes one.
/// </summary>
public class GameHost
{
    public const float FrameTime = 1f / 60f;
    const float LineTime = 10 * FrameTime;
    static readonly string[] Controls = { "accel", "reverse", "brake", "left", "right", "boost" };

    public GameHost()
    {
        Engine.scenes[Constants.SCENE_NAMES[0]] = MenuScene;
        Engine.scenes[Constants.SCENE_NAMES[1]] = GameplayScene;
        Engine.prefabs["Menus/MainMenu"] = Engine.Prefab(MainMenu);
        Engine.prefabs["Menus/VehicleSelectionMenu"] = Engine.Prefab(VehicleSelectionMenu);
        Engine.prefabs["Menus/LevelSelectionMenu"] = Engine.Prefab(LevelSelectionMenu);
        Engine.prefabs["Menus/LoadingMenu"] = Engine.Prefab(LoadingMenu);
        Engine.prefabs["SubMenus/PausePopup"] = Engine.Prefab(PausePopup);
        Engine.prefabs["SubMenus/LevelCompletePopup"] = Engine.Prefab(LevelCompletePopup);
        Engine.prefabs["SubMenus/LevelFailPopup"] = Engine.Prefab(() => Popup<LevelFailEventListener>("LevelFailPopup", "Retry", "Home"));
        Engine.prefabs["SubMenus/RateUsPopup"] = Engine.Prefab(() => Popup<RateUsEventListener>("RateUsPopup", "YesRateUs", "NoRateUs", "LaterRateUs"));
    }

    public string Start()
    {
        SceneManager.LoadScene(Constants.SCENE_NAMES[0]);
        Wait(LineTime);
        return Screen();
    }

    public void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
            Engine.Frame(FrameTime);
    }

    // Plays one typed line, runs a few frames and returns the screen.
    public string Run(string line)
    {
        string[] words = line.Split(' ');
        switch (words[0])
        {
            case "wait":
                Wait(Number(words[1]));
                return Screen();
            case "press":
            case "release":
                HudMenuButtonHandler control = Engine.Objects.Where(go => go.name == words[1] && go.activeInHierarchy)
                    .Select(go => go.GetComponent<HudMenuButtonHandler>()).FirstOrDefault(b => b != null);
                if (control == null)
                    Engine.Print("no visible control: " + words[1]);
                else if (words[0] == "press")
                    control.OnPointerDown();
                else
                    control.OnPointerUp();
                break;
            case "finish":
            case "crash":
                PlayerEventHandler car = Find<PlayerEventHandler>();
                GameObject hit = Engine.Objects.FirstOrDefault(go => go.tag == (words[0] == "finish" ? "FinishLine" : "Crash") && go.activeInHierarchy);
                if (car == null || hit == null)
                    Engine.Print("no car on a level");
                else if (words[0] == "finish")
                    car.gameObject.SendMessage("OnTriggerEnter", hit.GetComponent<Collider>());
                else
                    car.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = hit });
                break;
            case "away":
                Engine.Broadcast("OnApplicationFocus", false);
                Thread.Sleep(TimeSpan.FromSeconds(Number(words[1])));
                Engine.Broadcast("OnApplicationFocus", true);
                break;
            case "touch":
                Input.touches = Enumerable.Range(0, (words.Length - 1) / 2)
                    .Select(i => new Touch { position = new Vector2(Number(words[2 * i + 1]), Number(words[2 * i + 2])) }).ToArray();
                break;
            case "untouch":
                Input.touches = new Touch[0];
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                Tap(line, words);
                break;
        }
        Wait(LineTime);
        return Screen();
    }

    // A tap on a visible button goes to the nearest object above it that holds the handler.
    void Tap(string line, string[] words)
    {
        GameObject button = Engine.Objects.FirstOrDefault(go => go.name == line && go.activeInHierarchy);
        for (Transform t = button != null ? button.transform : null; t != null; t = t.parent)
        {
            if (t.gameObject.GetComponents<MonoBehaviour>().Any(b => b.GetType().GetMethod(words[0]) != null))
            {
                t.gameObject.SendMessage(words[0], words.Length > 1 ? words[1] : null);
                return;
            }
        }
        Engine.Print("no visible button: " + line);
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType(typeof(T)) as T;
    }

    public string Screen()
    {
        StringBuilder s = new StringBuilder();
        MenusManager menus = Find<MenusManager>();
        s.AppendLine("[" + (menus != null ? menus.currentGameState.ToString() : "no game") + "]");
        if (menus != null)
        {
            List(s, menus.Menus, -1);
            List(s, menus.Popups, -1);
        }
        HudMenuEventListener hud = Find<HudMenuEventListener>();
        if (hud != null)
            List(s, hud.gameObject, 0);
        AdsManager ads = Find<AdsManager>();
        if (ads != null)
        {
            List(s, ads.menuCPGameobject, 0);
            List(s, ads.LevelCPGameobject, 0);
        }
        VehicleParent car = Find<VehicleParent>();
        if (car != null)
        {
            CarLights lights = car.GetComponent<CarLights>();
            s.AppendLine(string.Format(CultureInfo.InvariantCulture, "car {0} at {1}: accel {2} reverse {3} steer {4} brake {5} boost {6}; lit:{7}{8}",
                car.gameObject.name, car.transform.position, car.accelInput, car.brakeInput, car.steerInput, car.ebrakeInput, car.boostButton,
                lights.BrakeLights.activeSelf ? " brake lights" : "", lights.ReverseLights.activeSelf ? " reverse lights" : ""));
        }
        Camera main = Camera.main;
        if (main != null)
            s.AppendLine("camera: view " + UserPrefs.currentCameraControl + " at " + main.transform.position + ", motion blur " + (main.GetComponent<MotionBlur>().enabled ? "on" : "off"));
        SoundManager sound = Find<SoundManager>();
        if (sound != null && sound.BackgroundMusic.clip != null)
            s.AppendLine(string.Format(CultureInfo.InvariantCulture, "music: {0} at {1}, {2}{3}", sound.BackgroundMusic.clip.name, sound.BackgroundMusic.volume,
                sound.BackgroundMusic.isPlaying ? "playing" : "stopped", AudioListener.pause ? ", audio paused" : ""));
        TouchCamera touch = Find<TouchCamera>();
        if (touch != null && Input.touchCount > 0)
            s.AppendLine("touch camera at " + touch.transform.position + ", rotation " + touch.transform.rotation + ", size " + touch.GetComponent<Camera>().orthographicSize.ToString(CultureInfo.InvariantCulture));
        foreach (string line in Engine.printed)
            s.AppendLine("  | " + line);
        Engine.printed.Clear();
        return s.ToString().TrimEnd();
    }

    // Each active object by name, with its Text's text, indented under its parent.
    static void List(StringBuilder s, GameObject go, int depth)
    {
        if (go == null || !go.activeInHierarchy)
            return;
        Text text = go.GetComponent<Text>();
        if (depth >= 0)
            s.AppendLine(new string(' ', 2 * depth) + go.name + (text != null ? ": " + text.text : ""));
        for (int i = 0; i < go.transform.childCount; i++)
            List(s, go.transform.GetChild(i).gameObject, depth + 1);
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, GameObject parent) where T : Component
    {
        return Obj(name, parent).AddComponent<T>();
    }

    static GameObject Buttons(GameObject parent, params string[] names)
    {
        foreach (string name in names)
            Obj(name, parent);
        return parent;
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    static void MenuScene()
    {
        MenusManager menus = Obj("MenusManager").AddComponent<MenusManager>();
        menus.Menus = Obj("Menus", menus.gameObject);
        menus.Popups = Obj("Popups", menus.gameObject);

        SoundManager sound = Obj("SoundManager").AddComponent<SoundManager>();
        sound.BackgroundMusic = sound.gameObject.AddComponent<AudioSource>();
        sound.GameplayEffects = sound.gameObject.AddComponent<AudioSource>();
        sound.MainMenuBGSound = Clip("MainMenuMusic");
        sound.GameplayBGSound = Clip("GameplayMusic");
        sound.LevelCompleteSound = Clip("LevelCompleteJingle");
        sound.LevelFailSound = Clip("LevelFailJingle");
        sound.ExplosionSound = Clip("Explosion");

        AdsManager ads = Obj("AdsManager").AddComponent<AdsManager>();
        ads.gameObject.AddComponent<TapdaqEventListener>();
        ads.menuCPGameobject = Buttons(Obj("MenuCrossPromo", ads.gameObject, false), "OnClickInstallNow");
        ads.menuCPImage = ads.menuCPGameobject.AddComponent<Image>();
        ads.LevelCPGameobject = Obj("LevelCrossPromo", ads.gameObject, false);
        ads.LevelCPLargeImg = Add<Image>("LargeImage", ads.LevelCPGameobject);
        ads.LevelCPIcon = Add<Image>("Icon", ads.LevelCPGameobject);
        ads.cpAppTitle = Add<Text>("Title", ads.LevelCPGameobject);
        ads.cpAppDescription = Add<Text>("Description", ads.LevelCPGameobject);
        Buttons(ads.LevelCPGameobject, "OnClickInstallNow", "HideCP");

        GameObject touchCamera = Obj("TouchCamera");
        touchCamera.AddComponent<Camera>().orthographic = true;
        touchCamera.AddComponent<TouchCamera>();
    }

    static GameObject MainMenu()
    {
        MainMenuEventListener menu = Obj("MainMenu").AddComponent<MainMenuEventListener>();
        Buttons(menu.gameObject, "OnClickStartButton", "MoreGames", "Facebook", "Twitter", "Youtube", "Share", "Exit");
        menu.rateUsBtn = Obj("RateUs", menu.gameObject);
        return menu.gameObject;
    }

    static GameObject VehicleSelectionMenu()
    {
        VehicleSelectionMenuEventListener menu = Obj("VehicleSelectionMenu").AddComponent<VehicleSelectionMenuEventListener>();
        GameObject go = menu.gameObject;
        menu.Vehicles = Enumerable.Range(1, 5).Select(i => Obj("Vehicle" + i, go, i == 1)).ToArray();
        menu.prevVehicleBtn = Obj("NavLeft", go);
        menu.nextVehicleBtn = Obj("NavRight", go);
        menu.LockScreen = Obj("LockScreen", go);
        menu.UnlockVehiclePopup = Buttons(Obj("UnlockVehiclePopup", go, false), "OnClickWatchVideo", "OnClickNo");
        menu.NoVideoAvailablePopup = Buttons(Obj("NoVideoAvailablePopup", go, false), "OnClickOkNoVideoAvailable");
        return Buttons(go, "Next", "Back");
    }

    static GameObject LevelSelectionMenu()
    {
        LevelSelectionMenuListener menu = Obj("LevelSelectionMenu").AddComponent<LevelSelectionMenuListener>();
        GameObject go = menu.gameObject;
        Obj("OnClickLevel 1", go);
        // Levels 2 to 10 carry a lock mark; level 1 is never locked.
        menu.LockedSprites = Enumerable.Range(2, 9).Select(i => Obj("Locked", Obj("OnClickLevel " + i, go))).ToArray();
        menu.UnlockLevelPopup = Buttons(Obj("UnlockLevelPopup", go, false), "OnClickWatchVideo", "OnClickNo");
        menu.NoVideoAvailablePopup = Buttons(Obj("NoVideoAvailablePopup", go, false), "OnClickOkNoVideoAvailable");
        menu.PreviousLevelLockedPopup = Buttons(Obj("PreviousLevelLockedPopup", go, false), "OnClickOkNoVideoAvailable");
        return Buttons(go, "Back");
    }

    static GameObject LoadingMenu()
    {
        GameObject go = Obj("LoadingMenu");
        go.AddComponent<LoadingMenuEventListener>();
        Add<Text>("Label", go).text = "Loading...";
        return go;
    }

    static GameObject Popup<T>(string name, params string[] buttons) where T : MonoBehaviour
    {
        GameObject go = Obj(name);
        go.AddComponent<T>();
        return Buttons(go, buttons);
    }

    static GameObject PausePopup()
    {
        GameObject go = Popup<PausePopupEventListener>("PausePopup", "Resume", "Restart", "Home");
        PausePopupEventListener popup = go.GetComponent<PausePopupEventListener>();
        popup.SoundOnBtn = Obj("OnClickSoundOn", go);
        popup.SoundOffBtn = Obj("OnClickSoundOff", go);
        return go;
    }

    static GameObject LevelCompletePopup()
    {
        GameObject go = Popup<LevelCompletePopupEventListener>("LevelCompletePopup", "Restart", "Home");
        go.GetComponent<LevelCompletePopupEventListener>().nextBtn = Obj("Next", go);
        return go;
    }

    static void GameplayScene()
    {
        GameplayManager manager = Obj("GameplayManager").AddComponent<GameplayManager>();
        manager.cars = Engine.Prefab(() => Enumerable.Range(1, 5).Select(Car).ToArray());
        manager.levels = Enumerable.Range(1, 10).Select(MakeLevel).ToArray();

        GameObject camera = Obj("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<MotionBlur>().enabled = false;
        manager.cam = camera.AddComponent<CameraControl>();

        manager.hud = Obj("HUD").AddComponent<HudMenuEventListener>();
        manager.hud.timerLbl = Add<Text>("Timer", manager.hud.gameObject);
        foreach (string name in Controls)
        {
            HudMenuButtonHandler button = Add<HudMenuButtonHandler>(name, manager.hud.gameObject);
            button.hudListener = manager.hud;
            button.isAccel = name == "accel";
            button.isReverse = name == "reverse";
            button.isBrake = name == "brake";
            button.isTurnLeft = name == "left";
            button.isTurnRight = name == "right";
            button.isBoost = name == "boost";
        }
        Buttons(manager.hud.gameObject, "OnClickPause", "OnClickCamera", "OnClickRespawn");
    }

    static GameObject Car(int number)
    {
        GameObject car = Obj("Car" + number);
        car.AddComponent<Rigidbody>();
        car.AddComponent<VehicleParent>();
        car.AddComponent<PlayerEventHandler>();
        CarLights lights = car.AddComponent<CarLights>();
        lights.BrakeLights = Obj("BrakeLights", car, false);
        lights.ReverseLights = Obj("ReverseLights", car, false);
        CarBlast blast = car.AddComponent<CarBlast>();
        blast.enabled = false;
        blast.Fire = Obj("Fire", car, false);
        blast.Smoke = Obj("Smoke", car, false);
        blast.DetachableObjects = new[] { Obj("Door", car), Obj("Hood", car), Obj("Bumper", car) };
        blast.DetachableObjects[0].transform.localPosition = new Vector3(1f, 0.5f, 0f);
        blast.DetachableObjects[1].transform.localPosition = new Vector3(0f, 0.8f, 1.5f);
        blast.DetachableObjects[2].transform.localPosition = new Vector3(0f, 0.3f, -2f);
        return car;
    }

    static Level MakeLevel(int number)
    {
        Level level = Obj("Level" + number, null, false).AddComponent<Level>();
        level.startPosition = Obj("StartPosition", level.gameObject).transform;
        level.startPosition.position = new Vector3(10f * number, 0f, 100f * number);
        level.startPosition.rotation = Quaternion.Euler(0f, 30f * number, 0f);
        GameObject finish = Obj("FinishLine", level.gameObject);
        finish.tag = "FinishLine";
        finish.AddComponent<BoxCollider>();
        GameObject barrier = Obj("Barrier", level.gameObject);
        barrier.tag = "Crash";
        barrier.AddComponent<BoxCollider>();
        return level;
    }
}
