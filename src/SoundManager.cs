/*
 * Plays background music and one-shot effects for the current game state, with one shared instance
 * kept alive across scenes by the singleton base. ChangeSound is the entry point: it applies the
 * sound preference, then runs the effects step before the music step. That order lets the result
 * popups stop the music and play their jingle, while the music step leaves those popups untouched.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundManager : SingletonBase<SoundManager>
{
    public AudioSource BackgroundMusic;
    public AudioSource GameplayEffects;

    public AudioClip MainMenuBGSound;
    public AudioClip GameplayBGSound;

    public AudioClip LevelCompleteSound;
    public AudioClip LevelFailSound;
    public AudioClip ExplosionSound;

    void Start()
    {
        DontDestroyOnLoad(this);
    }

    public void ChangeSound(MenusManager.GameStates state)
    {
        // Pausing the global listener mutes every source, so clips still change below but stay
        // silent until the preference is turned back on.
        AudioListener.pause = !UserPrefs.PlaySound;

        PlayGameplayEffectsSound(state);
        PlayBackgroundSound(state);
    }

    /// <summary>
    /// Only the level-complete and level-fail popups have effects; the music stops first so the
    /// jingle plays alone.
    /// </summary>
    void PlayGameplayEffectsSound(MenusManager.GameStates state)
    {
        switch (state)
        {
            case MenusManager.GameStates.LevelCompletePopup:
                BackgroundMusic.Stop();

                GameplayEffects.PlayOneShot(LevelCompleteSound);
                break;

            case MenusManager.GameStates.LevelFailPopup:
                BackgroundMusic.Stop();

                GameplayEffects.PlayOneShot(LevelFailSound);
                break;
        }
    }

    void PlayBackgroundSound(MenusManager.GameStates state)
    {
        switch (state)
        {
            case MenusManager.GameStates.Gameplay:
                BackgroundMusic.clip = GameplayBGSound;
                BackgroundMusic.Play();
                break;

            case MenusManager.GameStates.LoadingMenu:
                BackgroundMusic.Stop();
                break;

            // These popups keep the current music state: pause and rate-us keep it playing, and
            // the result popups were already stopped by the effects step.
            case MenusManager.GameStates.LevelCompletePopup:
            case MenusManager.GameStates.LevelFailPopup:
            case MenusManager.GameStates.PausePopup:
            case MenusManager.GameStates.RateUsPopup:
                break;

            // Any other state, such as a menu, checks the clip and the playing flag so the menu
            // track keeps going instead of restarting when it is already playing.
            default:
                if (BackgroundMusic.clip != MainMenuBGSound)
                {
                    BackgroundMusic.clip = MainMenuBGSound;
                }
                if (!BackgroundMusic.isPlaying)
                {
                    BackgroundMusic.Play();
                }
                break;
        }
    }

    public void PlayExplosionSound()
    {
        GameplayEffects.PlayOneShot(ExplosionSound);
    }
}
