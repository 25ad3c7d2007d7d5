/*
 * Waits for GlobalVars.es_carga, then runs one timed sequence: particle emission on, the rock
 * sound played twice, two falling-rock objects shown in turn, and 8.3 s after the start it sets
 * juego_terminado, sets parte_juego to 2 and clears es_carga.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions.Must;

public class TiraPiedras : MonoBehaviour
{
	public GameObject caidas_rock1;
	public GameObject caida_roks2;
    public AudioSource echa_rocas;
    public ParticleSystem h1;
    public ParticleSystem h2;
    public ParticleSystem h3;
    bool ha_pasado;

    void Start()
    {
        // The particle systems start with emission off, so the coroutine only has to switch
        // emission on.
        ha_pasado = false;
        h1.Play();
        h2.Play();
        h3.Play();
        h1.enableEmission = false;
        h2.enableEmission = false;
        h3.enableEmission = false;            
    }

    // Update is called once per frame
    void Update()
    {
        if ((GlobalVars.es_carga) && (!ha_pasado))
        {
            ha_pasado = true;
            StartCoroutine(caida_pedrulis());
        }
        
    }

    IEnumerator caida_pedrulis()
    {
        h1.enableEmission = true;
        h2.enableEmission = true;
        h3.enableEmission = true;
        yield return new WaitForSeconds(1.5f);
        reproduce_sonido(echa_rocas);
        yield return new WaitForSeconds(0.5f);
        reproduce_sonido(echa_rocas);
        yield return new WaitForSeconds(0.8f);
        caidas_rock1.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        caida_roks2.SetActive(true);
        yield return new WaitForSeconds(4f);
        GlobalVars.juego_terminado = true;
        GlobalVars.parte_juego = 2;
        // es_carga is cleared together with ha_pasado, so the sequence does not start again unless
        // es_carga is set once more.
        GlobalVars.es_carga = false;
        ha_pasado = false;
    }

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
