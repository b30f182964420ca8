using UnityEngine;
using GameAnalyticsSDK;
/// <summary>
/// Builds the chosen level when the scene starts.
/// </summary>
public class GameplayManager : MonoBehaviour
{
    public GameObject[] cars;
    public Level        [] levels;
    public CameraControl    cam;
    public HudMenuEventListener hud;

    // Use this for initialization
    void Start ()
    {
        StartLevel();
    }

    //Initialize the current level
    void StartLevel()
    {
        //Create selected vehicle object
        GameObject     currentPlayer =    Instantiate(cars[UserPrefs.selectedVehicle - 1]);

        //Set the target for the camera and Hud which is the created vehicle object
        cam.target    = currentPlayer.transform;
        cam.Initialize();

        //Enable level object and set player transform on the start position of this level
        levels[UserPrefs.selectedLevel - 1].gameObject.SetActive(true);
        // selectedLevel and selectedVehicle are 1-based, so 1 picks element 0. A 0 or a value past
        // the array length throws.
        currentPlayer.transform.position = levels[UserPrefs.selectedLevel - 1].startPosition.position;
        currentPlayer.transform.rotation = levels[UserPrefs.selectedLevel-1].startPosition.rotation;

        //Save the position and rotation for player revive
        UserPrefs.respawnPosition = currentPlayer.transform.position;
        UserPrefs.respawnRotation = currentPlayer.transform.rotation;

        hud.target = currentPlayer.GetComponent<VehicleParent>();
        RenderSettings.fog = true;
        RenderSettings.fogDensity = 0.001f;
        // With episode 2 and level 5, this logs "World2" and "LevelNo5".
        GAManager.Instance.LogProgressionEvent(GAProgressionStatus.Start, "LevelStart", "World" + UserPrefs.selectedEpisode, "LevelNo" + UserPrefs.selectedLevel);
        // Music plays at 0.7 during play and goes back to 1.0 in OnDestroy.
        SoundManager.Instance.BackgroundMusic.volume = 0.7f;
    }

    private void OnDestroy()
    {
        SoundManager.Instance.BackgroundMusic.volume = 1.0f;
    }
}
