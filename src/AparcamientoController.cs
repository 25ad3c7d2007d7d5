/*
 * Marks a parking zone: when the Player collider enters the trigger, the mesh texture switches to
 * verde, Vibration.Vibrate(100) runs if GlobalVars.vib is on, and bt_accion becomes pressable.
 * Leaving switches the texture to rojo, disables the button and clears
 * GlobalVars.ha_pasado_trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class AparcamientoController : MonoBehaviour {

	public Texture verde, rojo, normal;
    public Button bt_accion;
    int contadorTrigger;

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            GetComponent<MeshRenderer>().material.mainTexture = verde;
            // The counter is zeroed on both enter and exit, so each visit starts from zero.
            contadorTrigger = 0;

            if (GlobalVars.vib == true)
            {
                Vibration.Vibrate(100);
            }

            bt_accion.interactable = true;
        }

    }

    void OnTriggerExit(Collider col){
        if(col.CompareTag("Player")){
            contadorTrigger = 0;
            GetComponent<MeshRenderer>().material.mainTexture = rojo;
            GlobalVars.ha_pasado_trigger = false;
            bt_accion.interactable = false;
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
