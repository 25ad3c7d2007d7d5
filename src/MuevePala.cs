/*
 * Lowers this object while GlobalVars.es_animacion is set and raises it back to local y 7.5 when
 * it is not. Reaching y 0 starts a timed cut: sparks, a rock sound, and the intact rock swapped
 * for a broken one chosen by GlobalVars.pasada_rocas. The cut then clears es_animacion and
 * ha_pulsado_cortar, and either sets es_carga when faltantes is zero or restores the intact rock.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MuevePala : MonoBehaviour
{
    public GameObject pedrulo;
    public GameObject piedris1;
    public GameObject piedris2;
    public GameObject piedris3;
    public GameObject piedris4;
    public GameObject piedris5;
    public GameObject pala1;
    public GameObject pala2;
    public GameObject pala3;
    public GameObject pala4;
    public ParticleSystem chispa1;
    public ParticleSystem chispa2;
    public ParticleSystem chispa3;
    public AudioSource radial;
    public AudioSource rotura;
    /// <summary>
    /// Makes sure the cut sequence starts only once per cut. It is cleared when the sequence
    /// finishes.
    /// </summary>
    bool ha_pasado;

    void Start()
    {
        piedris1.SetActive(false);
        piedris2.SetActive(false);
        piedris3.SetActive(false);
        piedris4.SetActive(false);
        piedris5.SetActive(false);
        establece_pala();
        chispa1.enableEmission=false;
        chispa2.enableEmission=false;
        chispa3.enableEmission=false;
    }

    /// <summary>
    /// All four blades are hidden first so only the one matching camionElegido shows; values
    /// outside 1 to 4 show none.
    /// </summary>
    void establece_pala(){
        pala1.SetActive(false);
        pala2.SetActive(false);
        pala3.SetActive(false);
        pala4.SetActive(false);
        switch (GlobalVars.camionElegido){
            case 1:
                pala1.SetActive(true);
                break;
            case 2: 
                pala2.SetActive(true);
                break;
            case 3: 
                pala3.SetActive(true);
                break;
            case 4: 
                pala4.SetActive(true);
                break;
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (GlobalVars.es_animacion){
            // Moves 0.04 units per frame, so speed depends on frame rate; going from 7.5 down to 0
            // takes about 188 frames.
            if (this.gameObject.transform.localPosition.y > 0){
               this.gameObject.transform.Translate(0, -0.04f, 0);
               if (!radial.isPlaying){
                   reproduce_sonido(radial);
               }
            }          
            else if (!ha_pasado) {
                ha_pasado = true;
                StartCoroutine(suena_rocas());
                StartCoroutine(chisporroteandop());
            }
        }
        else if (!GlobalVars.es_animacion)
        {
			if (this.gameObject.transform.localPosition.y < 7.5){
				this.gameObject.transform.Translate(0, 0.04f, 0);
			}
            else {
                // At the top, Play is called every frame with emission switched off, so the
                // systems run but emit nothing until the next cut enables emission.
                chispa1.Play();
                chispa2.Play();
                chispa3.Play();
                chispa1.enableEmission=false;
                chispa2.enableEmission=false;
                chispa3.enableEmission=false;
            }
		}
    }
    IEnumerator suena_rocas(){
        yield return new WaitForSeconds(3.2f);
        reproduce_sonido(rotura);
    }
	/// <summary>
	/// Spark emission starts at 0, 0.2 and 0.5 s, all three stop at 3.0 s, and the rock swap
	/// happens at 3.3 s.
	/// </summary>
	IEnumerator chisporroteandop()
	{
        chispa1.enableEmission=true;
        yield return new WaitForSeconds(0.2f);
        chispa2.enableEmission=true;
        yield return new WaitForSeconds(0.3f);
        chispa3.enableEmission=true;
        yield return new WaitForSeconds(2.5f);
        chispa1.Stop();
        chispa2.Stop();
        chispa3.Stop();
        yield return new WaitForSeconds(0.3f);
        pedrulo.SetActive(false);
        switch (GlobalVars.pasada_rocas){
            case 1:
                piedris1.SetActive(true);
                break;
            case 2:
                piedris2.SetActive(true);
                break;
            case 3:
                piedris3.SetActive(true);
                break;
            case 4:
                piedris4.SetActive(true);
                break;
            case 5:
                piedris5.SetActive(true);
                break;
        }
		yield return new WaitForSeconds(3);
        // es_animacion is cleared in both branches, so Update starts raising the object; when
        // faltantes is zero the broken rock stays visible and es_carga starts the next stage.
        if (GlobalVars.faltantes == 0){
			GlobalVars.es_animacion = false;
            GlobalVars.ha_pulsado_cortar = false;
	        GlobalVars.es_carga = true;        
        }
        else{
			GlobalVars.es_animacion = false;
            GlobalVars.ha_pulsado_cortar = false;
            pedrulo.SetActive(true);
            piedris1.SetActive(false);
            piedris2.SetActive(false);
            piedris3.SetActive(false);
            piedris4.SetActive(false);
            piedris5.SetActive(false);
        }
        ha_pasado = false;
	}
    /// <summary>
    /// Plays only when GlobalVars.sound is on, stopping first so the clip restarts from its
    /// beginning.
    /// </summary>
    void reproduce_sonido(AudioSource soni)
    {
	    if (GlobalVars.sound)
	   {
	    if (soni.isPlaying)
	    {            
            soni.Stop();
        }
        soni.Play();
        }
	}
    
    void detiene_sonido(AudioSource soni)
   {
	if (soni.isPlaying)
	{            
         soni.Stop();
    }
   }

}
