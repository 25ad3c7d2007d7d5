/*
 * Runs one level of the rock-cutting game. At start it resets the shared GlobalVars counters and
 * loads the level's time, help flag and ordered list of cut zones. It then shows the first zone
 * and the crane, with the shovel and piece material picked by camionElegido, and pauses behind an
 * info panel. Each action press hides the current cut zone, shows the next one from the list and
 * counts down the rocks left. Every frame, Update reads the GlobalVars animation and loading flags
 * to choose a cinematic camera or the playable view; once parte_juego is 2 it swaps the crane for
 * the truck and opens the end zone with a second info panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    public Text tiempo;
    /// <summary>
    /// Cut zones are picked by band in activa_pos_aleatoria: indices 0–4 for cerca, 6–10 for medio
    /// and 12–16 for lejos.
    /// </summary>
    public GameObject[] zona_corte = new GameObject[18];
    public GameObject[] parte_flechas = new GameObject[18];
    /// <summary>
    /// Ordered zone types for this level's cuts, where "-" marks an unused slot. It is indexed by
    /// GlobalVars.pasada_rocas, so entry 0 is shown at level start and each action press moves one
    /// entry on.
    /// </summary>
    private string[] vector_cortes = { "-", "-", "-" };
    public GameObject CamaraCinematica;
    public GameObject CamaraCinematica2;
    public GameObject interfaz;
    public GameObject panel_info;
    public GameObject pala1;
    public GameObject pala2;
    public GameObject pala3;
    public GameObject pala4;
    public GameObject cuerpo_grua;
    public GameObject cuerpo_camion;
    public GameObject zona_final;
    public Text texto_rocas_faltantes;
    public Image ima_text;
    public Sprite ima_text1;
    public Sprite ima_text2;

    public GameObject contadorTiempo;
    public GameObject contadorRocas;

    public GameObject flechas_final;
    public Button bt_accion;

    public Material mat_amarillo, mat_verde, mat_rojo, mat_azul;

    public MeshRenderer trozo1, trozo2, trozo3, trozo4, trozo5, trozo6, trozo7;

    /// <summary>
    /// Index into zona_corte of the zone now shown, so pulsa_accion can hide it before showing the
    /// next.
    /// </summary>
    int posi;
    /// <summary>
    /// Set on the first playable frame of part two, so that part's info panel and end zone are
    /// opened only once.
    /// </summary>
    bool ha_pasado;

    public GameObject tapa_bt_next;
    public Image bt_next;
    public Sprite spt_vacio;

    void Awake()
    {
        // Resetting these before Start makes inicia_nivel read pasada_rocas 0 and show the first
        // cut zone.
        GlobalVars.parte_juego = 1;
        GlobalVars.faltantes = 0;
        GlobalVars.pasada_rocas = 0;
    }

    void Start()
    {
        zona_final.SetActive(false);
        inicia_nivel();
        inicia_grua();
        // num_cortes is only known after inicia_nivel has run, so the remaining-rocks count is
        // taken here and replaces the label written inside inicia_nivel.
        GlobalVars.faltantes = GlobalVars.num_cortes;
        texto_rocas_faltantes.text = string.Empty + GlobalVars.faltantes;
        GlobalVars.juego_pausado = true;
        GlobalVars.juego_terminado = false;
        if (GlobalVars.sound)
        {
            AudioListener.pause = false;
        }
        else
        {
            AudioListener.pause = true;
        }
        GlobalVars.carrera_iniciada = true;
        establece_info();
    }

    /// <summary>
    /// Shows the instruction panel for the current part, using ima_text1 for part one and ima_text2
    /// for part two. It freezes play with timeScale 0 and tiene_info set; UIController.ok_info
    /// reverses these steps. Volume is muted only in part one with sound on.
    /// </summary>
    private void establece_info()
    {
        GlobalVars.tiene_info = true;
        if (GlobalVars.parte_juego == 1)
        {
            ima_text.sprite = ima_text1;
        }
        else if (GlobalVars.parte_juego == 2)
        {
            ima_text.sprite = ima_text2;
        }
        GlobalVars.juego_pausado = true;
        Time.timeScale = 0;
        if (GlobalVars.parte_juego == 1 && GlobalVars.sound)
        {
            AudioListener.volume = 0;
        }
        if (GlobalVars.vib)
        {
            Vibration.Vibrate(100);
        }
        panel_info.SetActive(true);
    }

    private void desactiva_todas_palas()
    {
        pala1.SetActive(false);
        pala2.SetActive(false);
        pala3.SetActive(false);
        pala4.SetActive(false);
    }

    /// <summary>
    /// Shows the crane instead of the truck and enables only the shovel for
    /// GlobalVars.camionElegido. It gives all seven pieces the matching material: 1 mat_amarillo, 2
    /// mat_verde, 3 mat_rojo, 4 mat_azul. Any other value leaves every shovel hidden and the
    /// materials unchanged. Update calls this on every playable frame of part one, so this state is
    /// reapplied continuously.
    /// </summary>
    private void inicia_grua()
    {
        cuerpo_camion.SetActive(false);
        cuerpo_grua.SetActive(true);
        desactiva_todas_palas();
        switch (GlobalVars.camionElegido)
        {
            case 1:
                pala1.SetActive(true);
                trozo1.material = mat_amarillo;
                trozo2.material = mat_amarillo;
                trozo3.material = mat_amarillo;
                trozo4.material = mat_amarillo;
                trozo5.material = mat_amarillo;
                trozo6.material = mat_amarillo;
                trozo7.material = mat_amarillo;
                break;
            case 2:
                pala2.SetActive(true);
                trozo1.material = mat_verde;
                trozo2.material = mat_verde;
                trozo3.material = mat_verde;
                trozo4.material = mat_verde;
                trozo5.material = mat_verde;
                trozo6.material = mat_verde;
                trozo7.material = mat_verde;
                break;
            case 3:
                pala3.SetActive(true);
                trozo1.material = mat_rojo;
                trozo2.material = mat_rojo;
                trozo3.material = mat_rojo;
                trozo4.material = mat_rojo;
                trozo5.material = mat_rojo;
                trozo6.material = mat_rojo;
                trozo7.material = mat_rojo;
                break;
            case 4:
                pala4.SetActive(true);
                trozo1.material = mat_azul;
                trozo2.material = mat_azul;
                trozo3.material = mat_azul;
                trozo4.material = mat_azul;
                trozo5.material = mat_azul;
                trozo6.material = mat_azul;
                trozo7.material = mat_azul;
                break;
        }
    }

    public void pulsa_accion()
    {
        // One press triggers one cut: the flag, the animation flag and the locked button are all
        // left for other code to clear. At most five presses advance pasada_rocas.
        if (!GlobalVars.ha_pulsado_cortar)
        {
            GlobalVars.ha_pulsado_cortar = true;
            GlobalVars.es_animacion = true;
            bt_accion.interactable = false;
            if (GlobalVars.pasada_rocas < 5)
            {
                GlobalVars.pasada_rocas++;
                zona_corte[posi].SetActive(false);
                // For level 3 (medio, lejos, -), the first press shows a lejos zone and the second
                // reads "-" and shows nothing. The third indexes past the three entries, and that
                // exception is caught so the count below still updates.
                try
                {
                    activa_pos_aleatoria(vector_cortes[GlobalVars.pasada_rocas]);
                }
                catch (System.Exception) { }
                // The count stops at zero, and further presses just keep the label at 0.
                if (GlobalVars.faltantes > 0)
                {
                    GlobalVars.faltantes--;
                    texto_rocas_faltantes.text = string.Empty + GlobalVars.faltantes;
                }
                else
                {
                    texto_rocas_faltantes.text = "0";
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The animation flag takes priority over the loading flag; only with both clear is play
        // unpaused and the interface shown.
        if (GlobalVars.es_animacion)
        {
            CamaraCinematica.SetActive(true);
            CamaraCinematica2.SetActive(false);
            GlobalVars.juego_pausado = true;
            interfaz.SetActive(false);
        }
        else
        {
            if (GlobalVars.es_carga)
            {
                CamaraCinematica.SetActive(false);
                CamaraCinematica2.SetActive(true);
                GlobalVars.juego_pausado = true;
                interfaz.SetActive(false);
            }
            else
            {
                CamaraCinematica2.SetActive(false);
                CamaraCinematica.SetActive(false);
                // This sets juego_pausado false on every playable frame, even while an info panel
                // is open. The UIController countdown still stays halted then, because it also
                // needs timeScale 1 and tiene_info false.
                GlobalVars.juego_pausado = false;
                interfaz.SetActive(true);
                if (GlobalVars.parte_juego == 1)
                {
                    inicia_grua();
                }
                else if (GlobalVars.parte_juego == 2)
                {
                    contadorRocas.SetActive(false);
                    // Moves the time counter into the space left by the hidden rocks counter.
                    contadorTiempo.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -58, 0);
                    if (GlobalVars.tiene_ayuda)
                    {
                        flechas_final.SetActive(true);
                    }
                    if (!ha_pasado)
                    {
                        ha_pasado = true;
                        establece_info();
                        zona_final.SetActive(true);
                    }
                    cuerpo_camion.SetActive(true);
                    cuerpo_grua.SetActive(false);
                    desactiva_todas_palas();
                }
            }
        }
    }

    /// <summary>
    /// Int Random.Range excludes its upper bound, so "medio" yields 7 to 11 and posi becomes 6 to
    /// 10. Likewise "cerca" gives indices 0–4 and "lejos" gives 12–16. "-" leaves both the shown
    /// zone and posi untouched.
    /// </summary>
    private void activa_pos_aleatoria(string tipo)
    {
        if (!tipo.Equals("-"))
        {
            int posc = 0;
            switch (tipo)
            {
                case "cerca":
                    posc = Random.Range(1, 6);
                    break;
                case "medio":
                    posc = Random.Range(7, 12);
                    break;
                case "lejos":
                    posc = Random.Range(13, 18);
                    break;
            }
            posi = posc - 1;
            zona_corte[posi].SetActive(true);
        }
    }

    /// <summary>
    /// Hides all cut zones, then loads the settings for GlobalVars.nivel: time limit in seconds,
    /// whether help arrows stay, cut count and zone order. In each case num_cortes equals the
    /// number of non-"-" entries. Level 6 also covers the next-level button and blanks its sprite.
    /// A level outside 1–6 keeps the earlier GlobalVars values and the all-"-" list, so no zone is
    /// shown.
    /// </summary>
    private void inicia_nivel()
    {
        Debug.Log("nivel actual: " + GlobalVars.nivel);
        for (int i = 0; i < zona_corte.Length; i++)
        {
            zona_corte[i].SetActive(false);
        }
        switch (GlobalVars.nivel)
        {
            case 1:
                GlobalVars.tiempo_nivel = 110;
                GlobalVars.tiene_ayuda = true;
                GlobalVars.num_cortes = 1;
                vector_cortes[0] = "cerca";
                vector_cortes[1] = "-";
                vector_cortes[2] = "-";
                break;
            case 2:
                GlobalVars.tiempo_nivel = 105;
                GlobalVars.tiene_ayuda = true;
                GlobalVars.num_cortes = 1;
                vector_cortes[0] = "medio";
                vector_cortes[1] = "-";
                vector_cortes[2] = "-";
                break;
            case 3:
                GlobalVars.tiempo_nivel = 120;
                GlobalVars.tiene_ayuda = true;
                GlobalVars.num_cortes = 2;
                vector_cortes[0] = "medio";
                vector_cortes[1] = "lejos";
                vector_cortes[2] = "-";
                break;
            case 4:
                GlobalVars.tiempo_nivel = 165;
                GlobalVars.tiene_ayuda = true;
                GlobalVars.num_cortes = 2;
                vector_cortes[0] = "lejos";
                vector_cortes[1] = "cerca";
                vector_cortes[2] = "-";
                break;
            case 5:
                GlobalVars.tiempo_nivel = 105;
                GlobalVars.tiene_ayuda = false;
                GlobalVars.num_cortes = 3;
                vector_cortes[0] = "cerca";
                vector_cortes[1] = "medio";
                vector_cortes[2] = "lejos";
                break;
            case 6:
                GlobalVars.tiempo_nivel = 160;
                GlobalVars.tiene_ayuda = false;
                GlobalVars.num_cortes = 3;
                vector_cortes[0] = "medio";
                vector_cortes[1] = "lejos";
                vector_cortes[2] = "cerca";
                tapa_bt_next.SetActive(true);
                bt_next.sprite = spt_vacio;
                break;
        }
        if (!GlobalVars.tiene_ayuda)
        {
            desactiva_flechas();
        }
        activa_pos_aleatoria(vector_cortes[GlobalVars.pasada_rocas]);
        texto_rocas_faltantes.text = string.Empty + GlobalVars.faltantes;
        // Formats the limit as minutes.seconds: 110 gives floor(110/60) = 1 and 110 % 60 = 50,
        // shown as 01.50.
        float minutes = Mathf.Floor(GlobalVars.tiempo_nivel / 60);
        float seconds = Mathf.Floor(GlobalVars.tiempo_nivel % 60);
        tiempo.text = string.Format("{0:00}.{1:00}", minutes, seconds);
    }

    private void desactiva_flechas()
    {
        for (int i = 0; i < parte_flechas.Length; i++)
        {
            parte_flechas[i].SetActive(false);
        }
    }

    /// <summary>
    /// Restarts a playing clip from the start rather than ignoring the request; it does nothing
    /// with sound off.
    /// </summary>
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
