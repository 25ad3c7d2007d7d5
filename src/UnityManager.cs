using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

/// <summary>
/// Made on first use and kept across scene loads. It restores the saved settings, loads scenes and
/// shows the interstitial ad.
/// </summary>
public class UnityManager : MonoBehaviour {

	static UnityManager activo;

	public static UnityManager GetActiveUnityManager {
		get {
			if (activo == null) {
				GameObject go = new GameObject ("UnityManager");
				DontDestroyOnLoad (go);
				activo = go.AddComponent<UnityManager> ();
			}
			return activo;
		}
	}

	void Awake () {
		// SettsController.OnSave writes 1 for on and 0 for off; a missing key means on.
		GlobalVars.sound = PlayerPrefs.GetInt ("sound", 1) == 1;
		GlobalVars.vib = PlayerPrefs.GetInt ("vib", 1) == 1;
	}

	/// <summary>
	/// Loads the scene with no ad.
	/// </summary>
	public void LoadSceneMute (string escena) {
		SceneManager.LoadSceneAsync (escena);
	}

	public void ForcePub () {
		Advertisement.Show ();
	}
}
