/*
 * Runs the level select screen. Start shows every entry of nivel_game_ob, then hides the first
 * nivelActual of them, where nivelActual is the saved nivelJuego progress. Picking an allowed
 * level stores it in GlobalVars.nivel, shows loading and starts two coroutines. One fills
 * barra_loading step by step, and the other waits the given seconds and sets esta_cargado, which
 * Update turns into an async load of Juegote.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SelectNivelController : MonoBehaviour {

	int nivelActual;
    public GameObject loading;
    bool esta_cargado;
    public GameObject rota;
    bool ha_pulsado, ha_pulsado_numero;

    public Slider barra_loading;

    public Text porcentajer;
    public GameObject[] nivel_game_ob = new GameObject[6];

    void Start () {
        Time.timeScale = 1;
        nivelActual = PlayerPrefs.GetInt ("nivelJuego", 1);

        IniciaNiveles();

        CargaNiveles();

    }

    void IniciaNiveles()
    {

        for (int i = 0; i < nivel_game_ob.Length; i++)
        {
            nivel_game_ob[i].SetActive(true);
        }

    }


    void CargaNiveles()
    {
        // Entries 0 to nivelActual-1 are hidden; for example, nivelActual 3 hides entries 0, 1 and
        // 2.
        for (int i=1; i<=nivelActual; i++)
        {
            nivel_game_ob[i-1].SetActive(false);
        }
    }

	public void onBack(){
        if (!ha_pulsado)
        {
            ha_pulsado = true;

            rota.SetActive(true);

            UnityManager.GetActiveUnityManager.LoadSceneMute("SelectCars");
        }
	}
	public void pulsa_nivel(int num_lvl){

        if (!ha_pulsado_numero)
        {
            ha_pulsado_numero = true;

            if (num_lvl <= nivelActual)
            {
                GlobalVars.nivel = num_lvl;

                loading.SetActive(true);

                WaitCarrera(17);

                
            }
        }

	}

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Escape is ignored while loading is shown, so going back cannot interrupt a level
            // load.
            if (!loading.activeInHierarchy)
            {
                onBack();
            }
        }

        if (esta_cargado == true)
        {
            // Cleared before loading so the scene load starts only once.
            esta_cargado = false;
            SceneManager.LoadSceneAsync("Juegote");
        }


        rotacion();

    }

    void rotacion()
    {
        rota.transform.Rotate(Vector3.back, 720 * Time.deltaTime);
    }
    public void WaitCarrera(float seconds)
    {
        StartCoroutine(_wait(seconds));
        StartCoroutine(_wait_barra_loading(seconds));
    }


    IEnumerator _wait_barra_loading(float time)
    {
        int empieza = 0;
        int termina = 100;

        while (empieza < termina)
        {
            barra_loading.value = barra_loading.value + 1;

            porcentajer.text = barra_loading.value + "%";

            // Each of the 100 steps waits (time-1)/100 seconds, so with 17 the bar reaches 100
            // after about 16 seconds, just before the 17-second load trigger.
            yield return new WaitForSeconds((time - 1) / 100);

            empieza = empieza + 1;
        }
    }


    IEnumerator _wait(float time)
    {
        yield return new WaitForSeconds((time));
        esta_cargado = true;
    }
}
