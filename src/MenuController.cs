/*
 * Runs the main menu. It applies the sound setting to global volume, unblocks the buttons after
 * half a second and spins rota each frame. Each button loads its scene, with ha_pulsado letting
 * only the first navigation through.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{
    public GameObject rota;
    public GameObject tapa_botones;
    bool ha_pulsado;

    // Use this for initialization
    void Start()
    {
        if (GlobalVars.sound)
        {
            AudioListener.volume = 1;
        }
        else
        {
            AudioListener.volume = 0;
        }
        StartCoroutine(desactivando_tapa());
    }

    IEnumerator desactivando_tapa()
    {
        // WaitForSeconds runs on scaled time, so tapa_botones stays active for half a second of
        // game time before being hidden.
        yield return new WaitForSeconds(0.5f);
        tapa_botones.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape) && !ha_pulsado)
        {
            ha_pulsado = true;
            Destroy(GameObject.FindGameObjectWithTag("Musica"));
            onBack();
        }
        rotacion();
    }

    public void onBack()
    {
        UnityManager.GetActiveUnityManager.LoadSceneMute("Inicio");
    }

    public void onNewGame()
    {
        if (!ha_pulsado)
        {
            ha_pulsado = true;
            rota.SetActive(true);
            SceneManager.LoadSceneAsync("SelectCars");
        }
    }

    public void onSettings()
    {
        if (!ha_pulsado)
        {
            ha_pulsado = true;
            SceneManager.LoadSceneAsync("Settings");
        }
    }

    public void onControls()
    {
        if (!ha_pulsado)
        {
            ha_pulsado = true;
            SceneManager.LoadSceneAsync("Controls");
        }
    }

    private void rotacion()
    {
        // Spins rota at 720 degrees per second (two turns) about the negative z axis; onNewGame
        // makes it visible while SelectCars loads.
        rota.GetComponent<Transform>().Rotate(Vector3.back, 720 * Time.deltaTime);
    }
}
