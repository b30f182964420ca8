/*
 * Loads the selected episode's scene asynchronously with activation held back, then activates it 2
 * seconds after Update sees that loading has finished.
 */
using UnityEngine;

public class LoadingMenuEventListener : MonoBehaviour {


	// Level Loader //
	AsyncOperation op;
	bool isStarted = false;
	bool isSceneLoaded = false;

	public LoadingMenuEventListener () {
	}

	void Start () {
	}

	void OnEnable(){
		isStarted = false;
		isSceneLoaded = false;
		LoadScene ();
	}

	void Update(){
		// While activation is withheld, Unity holds progress at 0.9, so passing 0.85 marks the
		// load as done.
		if (!isSceneLoaded && isStarted && op.progress > 0.85f) {
			isSceneLoaded = true;
			Invoke ("OnSceneLoaded", 2);
		}
	}

	void LoadScene(){
		isStarted = true;
		op = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync (Constants.SCENE_NAMES[UserPrefs.selectedEpisode], UnityEngine.SceneManagement.LoadSceneMode.Single);
		op.allowSceneActivation = false;
	}

	void OnSceneLoaded(){
		isStarted = false;
		op.allowSceneActivation = true;
	}
}
