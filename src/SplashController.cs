/*
 * Runs the splash: a coroutine waits 2 seconds, shows the rota spinner, waits 8 more, then loads
 * Inicio, while Update spins rota.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashController : MonoBehaviour {

    public GameObject rota;

	void Start () {
		StartCoroutine (splash ());
	}

	IEnumerator splash(){
        yield return new WaitForSeconds(2f);

        rota.SetActive(true);

        yield return new WaitForSeconds(8f);


        UnityManager.GetActiveUnityManager.LoadSceneMute("Inicio");
	}

    void FixedUpdate()
    {
        // The time scale is forced to 1 every step because WaitForSeconds uses scaled time, and a
        // zero scale would stall the splash.
        Time.timeScale = 1;
    }

    void Update()
    {
        Time.timeScale = 1;

        if (Input.GetKeyUp(KeyCode.Escape))
        {

        }

        rotacion();

    }

    void rotacion()
    {
        rota.transform.Rotate(Vector3.back, 720 * Time.deltaTime);
    }
	
}
