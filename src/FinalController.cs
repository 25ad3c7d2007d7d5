/*
 * Rewards staying in the goal zone. Enter and exit recolor the mesh the same way the parking zone
 * does, while OnTriggerStay counts its own calls while the Player is inside. Once the count has
 * passed 200 without a exit, and only while loading is hidden, it freezes time, shows
 * panel_success and adds 100 to the saved moneyActual pref.
 */
using UnityEngine;


public class FinalController : MonoBehaviour {

	public Texture verde, rojo, normal;
    public GameObject panel_success;
    int contadorTrigger;

	int moneyActual;

    public GameObject loading;



    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            GetComponent<MeshRenderer>().material.mainTexture = verde;
            contadorTrigger = 0;

            if (GlobalVars.vib == true)
            {
                Vibration.Vibrate(100);
            }
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            contadorTrigger = 0;
            GetComponent<MeshRenderer>().material.mainTexture = rojo;
            GlobalVars.ha_pasado_trigger = false;
        }
    }

    void OnTriggerStay(Collider col)
    {
        Debug.Log("contador_trigger: "+contadorTrigger);
        if (col.CompareTag("Player") && !loading.activeInHierarchy)
        {
            // The check runs before the increment, so the reward fires on the 201st stay call
            // after entering. A call made while loading is active does not advance the count.
            if(contadorTrigger >= 200)
            {
                contadorTrigger = 0;
                // A zero time scale stops physics steps, so the stay callback does not keep firing
                // behind the success panel.
                Time.timeScale = 0;
                panel_success.SetActive(true);

				// Reads the saved balance fresh, defaulting to 0, so the 100 is added to whatever
				// other screens stored.
				moneyActual = PlayerPrefs.GetInt ("moneyActual", 0);

				moneyActual = moneyActual + 100;

				PlayerPrefs.SetInt ("moneyActual", moneyActual);
            }
            else
            {
                contadorTrigger++;
                GetComponent<MeshRenderer>().material.mainTexture = verde;
            }
        }
    }

       


	void reproduce_sonido(AudioSource soni){
		if (GlobalVars.sound == true) {
			if (soni.isPlaying == true) {
				soni.Stop ();
			}
			soni.Play ();
		}
	}

	void detiene_sonido(AudioSource soni){
		if (soni.isPlaying == true) {
			soni.Stop ();
		}
	}

}
