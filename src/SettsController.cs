/*
 * Runs the settings screen. Start copies GlobalVars.sound and vib into local toggles, sets the
 * button sprites and sets AudioListener volume to 1 or 0. The toggle methods only flip the local
 * flags and sprites. OnSave, which Escape also runs, copies them to GlobalVars, stores them as 1
 * or 0 in the sound and vib prefs, and returns to Menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SettsController : MonoBehaviour {

	public Image bt_sonido;
	public Image bt_vibracion;

	public Sprite sonido_on, sonido_off, vibra_on, vibra_off;

	int soundSave;
	int vibSave;

	bool sonido_act, vib_act;

	void Start () {

		if (GlobalVars.sound == true) {
			AudioListener.volume = 1;
			bt_sonido.sprite = sonido_on;
			sonido_act = true;
		} else {
			AudioListener.volume = 0;
			bt_sonido.sprite = sonido_off;
			sonido_act = false;
		}


		if (GlobalVars.vib == true) {
			bt_vibracion.sprite = vibra_on;
			vib_act = true;
		} else {
			bt_vibracion.sprite = vibra_off;
			vib_act = false;
		}

	}

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            OnSave();
        }
    }

	/// <summary>
	/// Leaves without copying the toggles, so changes made on this screen are dropped.
	/// </summary>
	public void OnBack(){

        UnityManager.GetActiveUnityManager.LoadSceneMute("Menu");
	}

	public void OnSave(){
		
		if (sonido_act == true) {
			GlobalVars.sound = true;
			soundSave = 1;
		} else {
			GlobalVars.sound = false;
			soundSave = 0;
		}
		PlayerPrefs.SetInt ("sound", soundSave);

		if (vib_act == true) {
			GlobalVars.vib = true;
			vibSave = 1;
		} else {
			GlobalVars.vib = false;
			vibSave = 0;
		}
		PlayerPrefs.SetInt ("vib", vibSave);

        OnBack();
	}

	public void pulsa_sonido(){

		// Flag and sprite change together, so the image always matches what OnSave will store.
		if (sonido_act == true) {
			bt_sonido.sprite = sonido_off;
			sonido_act = false;

		} else {
			bt_sonido.sprite = sonido_on;
			sonido_act = true;
		}
	}

	public void pulsa_vibracion(){

		if (vib_act == true) {
			bt_vibracion.sprite = vibra_off;
			vib_act = false;

		} else {
			bt_vibracion.sprite = vibra_on;
			vib_act = true;
		}

        // The test buzz follows the toggle just changed, so it buzzes only when switched on.
        if (vib_act == true)
        {
            Vibration.Vibrate(100);
        }	
	}
}
