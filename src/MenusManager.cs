/*
 * A persistent state machine for menus and popups. ChangeState records the previous state, runs ad
 * hooks and cross-promo visibility, may swap a level-complete popup for the rate-us popup, and
 * then updates sound and UI. ShowPopup handles popup states and passes every other state to
 * ShowMenu. Each menu or popup prefab is loaded from Resources the first time it is needed and
 * reused afterwards. A popup opens over the current menu, while a menu or any other state also
 * hides the current menu.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class MenusManager : SingletonBase<MenusManager>
{
    public enum GameStates
    {
        None,
        Gameplay,
        DisplayAd,

        MainMenu,
        VehicleSelecionMenu,
        LevelSelectionMenu,
        LoadingMenu,

        PausePopup,
        LevelCompletePopup,
        LevelFailPopup,
        RateUsPopup,
    };

    public GameObject MainMenu;
    public GameObject VehicleSelecionMenu;
    public GameObject LevelSelectionMenu;
    public GameObject LoadingMenu;
    public GameObject PausePopup;
    public GameObject LevelCompletePopup;
    public GameObject LevelFailPopup;
    public GameObject RateUsPopup;

    // Current game and previous game states
    [HideInInspector]
    public GameStates   currentGameState;                   // Current game state
    [HideInInspector]
    public GameStates   previousGameState;                  // Previous game state

    // Current displayed menu and popups
    private GameObject  currentMenu;                        // Current displayed  menu
    private GameObject  currentPopup;                       // Current displayed popup

    public GameObject Menus;
    public GameObject Popups;

    /// <summary>
    /// Counts entries into LevelCompletePopup. It lives on this persistent object, so the count
    /// carries across scenes.
    /// </summary>
    int LevelCompleteCounter = 0;

    private void Start()
    {
        DontDestroyOnLoad(this);
        // Only the first Start runs the one-time setup. A later Start reapplies currentGameState,
        // which also sets previousGameState to the same value.
        if (UserPrefs.FirstLaunch == true)
        {
            UserPrefs.FirstLaunch = false;
            UserPrefs.Load();
            ChangeState(GameStates.MainMenu);
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            Application.targetFrameRate = 60;
            GAManager.Instance.LogDesignEvent("GameStart");
            if (VehicleSelecionMenu == null)
            {
                // Created hidden up front, so ShowMenu finds it already in place.
                VehicleSelecionMenu = Instantiate(Resources.Load("Menus/VehicleSelectionMenu") as GameObject, Menus.transform);
                VehicleSelecionMenu.SetActive(false);
            }
        }
        else
        {
            ChangeState(currentGameState);
        }
    }

    //Go to the previous menu
    public void PreviousMenu()
    {
        // Only one step of history is kept. Example: from MainMenu to LevelSelectionMenu,
        // PreviousMenu returns to MainMenu. A second PreviousMenu goes back to LevelSelectionMenu,
        // because previousGameState is now that state.
        ChangeState(previousGameState);
    }


    //Display current menu
    private void ShowMenu(GameStates state)
    {
        // Runs for every state that reaches this method. A state with no case below just hides the
        // current menu.
        if (currentMenu)
        {
            currentMenu.SetActive(false);
        }
        switch (state)
        {
            case GameStates.MainMenu:
                currentGameState = GameStates.MainMenu;
                if (MainMenu == null)
                {
                    MainMenu = Instantiate(Resources.Load("Menus/MainMenu") as GameObject, Menus.transform);
                }
                currentMenu = MainMenu;
                currentMenu.SetActive(true);
                break;

            case GameStates.VehicleSelecionMenu:
                currentGameState = GameStates.VehicleSelecionMenu;
                if (VehicleSelecionMenu == null)
                {
                    VehicleSelecionMenu = Instantiate(Resources.Load("Menus/VehicleSelectionMenu") as GameObject, Menus.transform);
                }
                currentMenu = VehicleSelecionMenu;
                currentMenu.SetActive(true);
                break;

            case GameStates.LevelSelectionMenu:
                currentGameState = GameStates.LevelSelectionMenu;
                if (LevelSelectionMenu == null)
                {
                    LevelSelectionMenu = Instantiate(Resources.Load("Menus/LevelSelectionMenu") as GameObject, Menus.transform);
                }
                currentMenu = LevelSelectionMenu;
                currentMenu.SetActive(true);
                break;
            case GameStates.LoadingMenu:
                currentGameState = GameStates.LoadingMenu;
                if (LoadingMenu == null)
                {
                    LoadingMenu = Instantiate(Resources.Load("Menus/LoadingMenu") as GameObject, Menus.transform);
                }
                currentMenu = LoadingMenu;
                currentMenu.SetActive(true);
                break;
        }
    }

    //Display current popup
    private void ShowPopup(GameStates state)
    {
        // Every state hides the current popup before anything is shown.
        if ( currentPopup )
        {
            currentPopup.SetActive(false);
        }

        switch (state)
        {
            case GameStates.PausePopup:
                currentGameState = GameStates.PausePopup;
                if (PausePopup == null)
                {
                    PausePopup = Instantiate(Resources.Load("SubMenus/PausePopup") as GameObject, Popups.transform);
                }
                currentPopup = PausePopup;
                currentPopup.SetActive(true);
                break;

            case GameStates.LevelCompletePopup:
                currentGameState = GameStates.LevelCompletePopup;
                if (LevelCompletePopup == null)
                {
                    LevelCompletePopup = Instantiate(Resources.Load("SubMenus/LevelCompletePopup") as GameObject, Popups.transform);
                }
                currentPopup = LevelCompletePopup;
                currentPopup.SetActive(true);
                break;

            case GameStates.LevelFailPopup:
                currentGameState = GameStates.LevelFailPopup;
                if (LevelFailPopup == null)
                {
                    LevelFailPopup = Instantiate(Resources.Load("SubMenus/LevelFailPopup") as GameObject, Popups.transform);
                }
                currentPopup = LevelFailPopup;
                currentPopup.SetActive(true);
                break;
            case GameStates.RateUsPopup:
                currentGameState = GameStates.RateUsPopup;
                if (RateUsPopup == null)
                {
                    RateUsPopup = Instantiate(Resources.Load("SubMenus/RateUsPopup") as GameObject, Popups.transform);
                }
                currentPopup = RateUsPopup;
                currentPopup.SetActive(true);
                break;
            // Non-popup states fall through to ShowMenu.
            default:
                ShowMenu(state);
                break;
        }
    }


    // Changes the state of the game
    public void ChangeState(GameStates state)
    {
        previousGameState = currentGameState;
        currentGameState = state;

        switch (currentGameState)
        {
            case GameStates.None:

                break;

            case GameStates.DisplayAd:
                AdsManager.Instance.DisplayAd();
                break;
            case GameStates.Gameplay:
                AdsManager.Instance.LoadAd();
                break;
            case GameStates.LevelCompletePopup:
                // Incremented before the rate-us check below, so the third completion sees a count
                // of 3.
                LevelCompleteCounter++;
                break;
        }
        // Gets the requested state, before any rate-us swap. LevelCompletePopup is not a menu
        // state, so the menu cross-promo is hidden.
        AdsManager.Instance.UpdateMenuCPState(currentGameState);

        // Every third completion (3, 6, 9) shows RateUsPopup instead, until the game is rated.
        if(currentGameState == GameStates.LevelCompletePopup && LevelCompleteCounter % 3 == 0 && !UserPrefs.RateUsDone)
        {
            // Sets the previous state to LevelCompletePopup, so PreviousMenu from the rate-us
            // popup returns to the level-complete popup.
            previousGameState = currentGameState;
            currentGameState = GameStates.RateUsPopup;
        }
        // Sound and popup use the state after the swap.
        SoundManager.Instance.ChangeSound(currentGameState);
        ShowPopup(currentGameState);
    }

    private void OnApplicationQuit()
    {
        UserPrefs.Save();
        GAManager.Instance.LogDesignEvent("GameClosed");
    }
}
