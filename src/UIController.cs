/*
 * Drives the in-level interface: the countdown, the pause, info, game-over and success panels, and
 * every way out of the level. FixedUpdate counts GlobalVars.tiempo_nivel down while play is live
 * and shows game over at zero, and Escape toggles pause. Exit buttons reset timeScale to 1 and,
 * with sound on, restore volume before loading a scene; ha_pulsado lets only the first choice run.
 * Advancing a level updates GlobalVars.nivel and the saved nivelJuego. A 17-second loading
 * sequence of two coroutines then sets esta_cargado, which Update turns into loading Juegote.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIController : MonoBehaviour {

	public GameObject PauseMenu;         //Canvas del menu de Pausa. Este siempre está DESACTIVADO al comenzar el juego.
    public GameObject panel_gameover;
    public GameObject panel_success;
    public GameObject loading;
    public GameObject panel_info;
    public Text moneyPickedBar;
    public Text timeBar;
    public Rigidbody playercito;
    public AudioSource musikota;

    //Variables para el tiempo
    float minutes, seconds;
    float guiTime;
    
    bool ha_pulsado;

    public static bool primeraPartida;           //Variable de tipo boolea que indica si se ha jugado la primera partida
    public static bool terminado;           //Variable de tipo boolea que indica si ha terminado el juego

    public static int sonido;

    private float tiempo;
    /// <summary>
    /// Set by _wait when the loading delay ends; Update clears it in the same frame it starts
    /// loading, so the scene load is issued once.
    /// </summary>
    private bool esta_cargado;

    public Slider barra_loading;
    public Text porcentajer;

    // Use this for initialization
    void Start ()
    {
        guiTime = GlobalVars.tiempo_nivel;
        // Starts the scene at normal speed, whatever time scale was in effect before.
        Time.timeScale = 1f;
        ha_pulsado = false;
        terminado = false;

        moneyPickedBar.text = PlayerPrefs.GetInt("moneyActual", 0) + string.Empty;
        GlobalVars.juego_pausado = false;
    }

    // Update is called once per frame
    void Update ()
    {
        // Control Back button on android phone
        if (Input.GetKeyUp(KeyCode.Escape) && !GlobalVars.juego_terminado)
        {
            // Escape is ignored after the game ends; otherwise it opens the pause menu, or closes
            // it if already open.
            if (!GlobalVars.emergente_pausa)
            {
                pausa_juego();
            }
            else
            {
                restaura_juego();
            }
        }

        if (esta_cargado)
        {
            esta_cargado = false;
            SceneManager.LoadSceneAsync("Juegote");
        }
    }

    void FixedUpdate()
    {
        // Counting runs only when unpaused, at full time scale and after the race has begun.
        // Time.deltaTime read in FixedUpdate returns the fixed step.
        if (!GlobalVars.juego_pausado && Time.timeScale == 1 && GlobalVars.carrera_iniciada)
        {
            if (GlobalVars.tiempo_nivel <= 0 && Time.timeScale == 1)
            {
                // finaliza_juego sets timeScale to 0, which stops FixedUpdate from running, so
                // game over is raised once.
                finaliza_juego();
            }
            else
            {
                if (!GlobalVars.tiene_info)
                {
                    if (GlobalVars.tiempo_nivel < 10)
                    {
                        // Below ten seconds the label turns red, and nothing here turns it back.
                        timeBar.color = Color.red;
                    }

                    if (GlobalVars.tiempo_nivel > 0)
                    {
                        GlobalVars.tiempo_nivel -= Time.deltaTime;
                        float minutes = Mathf.Floor(GlobalVars.tiempo_nivel / 60);
                        float seconds = Mathf.Floor(GlobalVars.tiempo_nivel % 60);
                        // The label stops updating in the last second, and finaliza_juego later
                        // writes its own zero text. Example: 75.4 gives 1 minute and 15 seconds,
                        // shown as 01.15.
                        if (GlobalVars.tiempo_nivel > 1)
                        {
                            timeBar.text = string.Format("{0:00}.{1:00}", minutes, seconds);
                        }
                    }
                }
            }
        }
    }

    public void refreshMoney() {
        moneyPickedBar.text = string.Empty + PlayerPrefs.GetInt("moneyActual", 0);
    }

    // Change camera
    public void changeCamera()
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        player.GetComponent<CamerasController>().changeCamera();
    }
    
    /// <summary>
    /// Pauses with timeScale 0 and, with sound on, silences all audio; restaura_juego undoes these
    /// steps.
    /// </summary>
    public void pausa_juego()
    {
        GlobalVars.emergente_pausa = true;
        GlobalVars.juego_pausado = true;

        Time.timeScale = 0;
        if (GlobalVars.sound)
        {
            AudioListener.volume = 0;
        }
        if (GlobalVars.vib)
        {
            Vibration.Vibrate(100);
        }
        PauseMenu.SetActive(true);
    }

    public void restaura_juego()
    {
        GlobalVars.emergente_pausa = false;
        GlobalVars.juego_pausado = false;
        Time.timeScale = 1;
        if (GlobalVars.sound)
        {
            AudioListener.volume = 1;
        }
        PauseMenu.SetActive(false);
    }

    public void reinicia_juego()
    {
        if (!ha_pulsado)
        {
            ha_pulsado = true;
            Time.timeScale = 1;
            if (GlobalVars.sound)
            {
                AudioListener.volume = 1;
            }
            SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().name);
        }
    }

    private void detiene_player()
    {
        playercito.constraints = RigidbodyConstraints.FreezeAll;
    }

    /// <summary>
    /// Only the furthest unlocked level below 6 raises the saved nivelJuego; replaying an earlier
    /// level moves nivel on without saving. Example: saved 3 and playing 3 gives nivel 4, saved as
    /// 4. Playing 2 with saved 4 gives nivel 3 and leaves the saved value unchanged.
    /// </summary>
    public void next_level()
    {
        if (!loading.activeInHierarchy && !ha_pulsado)
        {
            ha_pulsado = true;
            if (PlayerPrefs.GetInt("nivelJuego", 1) == GlobalVars.nivel)
            {
                if (GlobalVars.nivel < 6)
                {
                    GlobalVars.nivel++;
                    PlayerPrefs.SetInt("nivelJuego", GlobalVars.nivel);
                }
            }
            else if (GlobalVars.nivel <= 6)
            {
                GlobalVars.nivel++;
            }
            panel_success.SetActive(false);
            detiene_player();
            // timeScale must be 1 for the WaitForSeconds in the loading coroutines to advance.
            Time.timeScale = 1;
            loading.SetActive(true);
            // The bar steps 100 times, every 0.16 s, reaching its last step after 16 s; _wait sets
            // esta_cargado at 17 s.
            WaitCarrera(17);
        }
    }

    /// <summary>
    /// Applies the same level progression as next_level before returning to Inicio, so the level is
    /// unlocked even when leaving.
    /// </summary>
    public void exit_finalizado()
    {
        if (!ha_pulsado)
        {
            ha_pulsado = true;
            if (PlayerPrefs.GetInt("nivelJuego", 1) == GlobalVars.nivel)
            {
                if (GlobalVars.nivel < 6)
                {
                    GlobalVars.nivel++;
                    PlayerPrefs.SetInt("nivelJuego", GlobalVars.nivel);
                }
            }
            else if (GlobalVars.nivel <= 6)
            {
                GlobalVars.nivel++;
            }
            detiene_player();
            Time.timeScale = 1;
            if (GlobalVars.sound)
            {
                AudioListener.volume = 1;
            }
            SceneManager.LoadSceneAsync("Inicio");
        }
    }

    public void exit()
    {
        if (!ha_pulsado)
        {
            ha_pulsado = true;
            Time.timeScale = 1;
            if (GlobalVars.sound)
            {
                AudioListener.volume = 1;
            }
            SceneManager.LoadSceneAsync("Inicio");
        }
    }

    /// <summary>
    /// Closes the panel opened by GameController.establece_info. Clearing tiene_info lets the
    /// countdown resume. musikota restarts only in part one, the part whose panel muted the volume.
    /// </summary>
    public void ok_info()
    {
        GlobalVars.juego_pausado = false;
        Time.timeScale = 1;
        if (GlobalVars.sound)
        {
            AudioListener.volume = 1;
        }
        GlobalVars.tiene_info = false;
        panel_info.SetActive(false);
        if (GlobalVars.parte_juego == 1)
        {
            reproduce_sonido(musikota);
        }
    }

    public void finaliza_juego()
    {
        // Skipped while the loading screen is up, so a level already being left is not shown as
        // lost.
        if (!loading.activeInHierarchy)
        {
            if (GlobalVars.vib)
            {
                Vibration.Vibrate(100);
            }
            timeBar.text = "00:00";
            GlobalVars.juego_pausado = true;
            Time.timeScale = 0;
            panel_gameover.SetActive(true);
        }
    }

    /// <summary>
    /// Runs both coroutines at once; the bar only shows progress, and the scene change depends on
    /// _wait alone.
    /// </summary>
    public void WaitCarrera(float seconds)
    {
        StartCoroutine(_wait(seconds));
        StartCoroutine(_wait_barra_loading(seconds));
    }

    IEnumerator _wait_barra_loading(float time)
    {
        for (int i = 0; i < 100; i++)
        {
            barra_loading.value++;
            porcentajer.text = barra_loading.value + "%";
            yield return new WaitForSeconds((time - 1) / 100);
        }

    }

    IEnumerator _wait(float time)
    {
        yield return new WaitForSeconds(time);
        esta_cargado = true;
    }

    private void reproduce_sonido(AudioSource soni)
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

    private void detiene_sonido(AudioSource soni)
    {
        if (soni.isPlaying)
        {
            soni.Stop();
        }
    }
}
