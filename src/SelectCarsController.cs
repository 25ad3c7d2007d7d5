/*
 * Drives the car selection screen. OnIzq and OnDer step through four cars, each calling
 * inicia_coche to show the matching pala object, paint trozo1 to trozo7 and show or hide the lock
 * overlay with its price. Start reads the lock state from the keys c2Lock to c4Lock, and OnYes
 * spends saved money to clear one. OnGO stores the choice in GlobalVars.camionElegido and loads
 * SelectNivel, and the ad listener callbacks add 100 money.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SelectCarsController : MonoBehaviour, AdMobVideoRewardScript.IAdMobVideoRewardListener {

	/// <summary>
	/// Shows moneyActual as plain digits; every method that changes the balance also rewrites this
	/// text.
	/// </summary>
	public Text dinerito;
	/// <summary>
	/// Working copy of the moneyActual pref, loaded in Start; each change is followed by
	/// PlayerPrefs.SetInt with the same key.
	/// </summary>
	private int moneyActual;

	public GameObject tap_unlock;
	public GameObject ima_block;
	public TextMesh text_block, text_sombra;
    public GameObject emergente_unlock, emergente_insuficiente, cosas_rotando;
	/// <summary>
	/// Index of the car on show, 1 to 4, seeded from GlobalVars.camionElegido; OnIzq and OnDer keep
	/// it in range by wrapping.
	/// </summary>
	int cocheActual;

	int precio_objetivo;

	/// <summary>
	/// Lock flags per car; car 1 is cleared in Start and has no saved key.
	/// </summary>
	bool esta1bloqueado,esta2bloqueado,esta3bloqueado,esta4bloqueado, esta5bloqueado;

    public Button bt_ok;

    public GameObject rota;
    bool ha_pulsado;

    /// <summary>
    /// One material per car, which inicia_coche copies onto all seven trozo renderers.
    /// </summary>
    public Material mat_amarillo, mat_verde, mat_rojo, mat_azul;
    public MeshRenderer trozo1, trozo2, trozo3, trozo4, trozo5, trozo6, trozo7;

    public GameObject pala1, pala2, pala3, pala4;


    void Start () {
        moneyActual = PlayerPrefs.GetInt("moneyActual", 0);
        dinerito.text = moneyActual+"";

        esta1bloqueado = false;

        // A missing key reads as 1, so cars 2 to 4 start locked until OnYes stores 0 for them.
        if (PlayerPrefs.GetInt("c2Lock", 1) == 1)
        {
            esta2bloqueado = true;
        }
        else
        {
            esta2bloqueado = false;
        }

        if (PlayerPrefs.GetInt("c3Lock", 1) == 1)
        {
            esta3bloqueado = true;
        }
        else
        {
            esta3bloqueado = false;
        }

        if (PlayerPrefs.GetInt("c4Lock", 1) == 1)
        {
            esta4bloqueado = true;
        }
        else
        {
            esta4bloqueado = false;
        }

		cocheActual = GlobalVars.camionElegido;

        inicia_coche();


        // Takes the ad listener slot only when it is empty, so a listener set elsewhere is left in
        // place.
        if (GameObject.Find("AdMobVideoReward").GetComponent<AdMobVideoRewardScript>().Listener == null)
        {
            GameObject.Find("AdMobVideoReward").GetComponent<AdMobVideoRewardScript>().Listener = this;
        }

    }

    void desactiva_todas_palas()
    {
        pala1.SetActive(false);
        pala2.SetActive(false);
        pala3.SetActive(false);
        pala4.SetActive(false);
    }

	void inicia_coche(){

        // All four pala objects are hidden first so only the one matching the new index stays
        // active.
        desactiva_todas_palas();

        // A locked car shows tap_unlock and ima_block with a price text matching
        // get_precio_objetivo and disables bt_ok. An unlocked car hides both and enables bt_ok.
        // Car 1 has no lock check.
        switch (cocheActual) {

			case 1:

			tap_unlock.SetActive (false);
                bt_ok.interactable = true;
                ima_block.SetActive(false);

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
				if (esta2bloqueado==true) {

				tap_unlock.SetActive (true);
                    bt_ok.interactable = false;
                    ima_block.SetActive(true);
                    text_block.text = "1.500";
                    text_sombra.text = "1.500";
                } else {
				tap_unlock.SetActive (false);
                        bt_ok.interactable = true;
                    ima_block.SetActive(false);

                    }

                        // The pala and colors change whether or not the car is locked, so a locked
                        // car can still be previewed.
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
				if (esta3bloqueado==true) {

				tap_unlock.SetActive (true);
                    bt_ok.interactable = false;
                    ima_block.SetActive(true);
                    text_block.text = "2.000";
                    text_sombra.text = "2.000";
                } else {
				tap_unlock.SetActive (false);
                        bt_ok.interactable = true;
                    ima_block.SetActive(false);
                }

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
				if (esta4bloqueado==true) {

				tap_unlock.SetActive (true);
                    bt_ok.interactable = false;
                    ima_block.SetActive(true);
                    text_block.text = "2.500";
                    text_sombra.text = "2.500";
                } else {
				tap_unlock.SetActive (false);
                        bt_ok.interactable = true;
                        ima_block.SetActive(false);
                    }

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

	void Update() {
        if (Input.GetKeyUp(KeyCode.Escape))
        {

            // Escape closes whichever popup is open and restores cosas_rotando; with no popup open
            // it leaves for the menu.
            if (emergente_unlock.activeInHierarchy || emergente_insuficiente.activeInHierarchy)
            {
                emergente_unlock.SetActive(false);
                emergente_insuficiente.SetActive(false);
                cosas_rotando.SetActive(true);
            } else if (!emergente_unlock.activeInHierarchy && !emergente_insuficiente.activeInHierarchy)
            {
                onBack();
            }

		}

        rotacion();
	}

    void rotacion()
    {
        // Turns 720 degrees per second about the negative z axis, scaled by frame time so the spin
        // speed does not follow frame rate.
        rota.transform.Rotate(Vector3.back, 720 * Time.deltaTime);
    }

	/// <summary>
	/// ha_pulsado makes the scene load run once, however many times back or OK is pressed. After
	/// either, both do nothing.
	/// </summary>
	public void onBack(){
        if (!ha_pulsado)
        {
            ha_pulsado = true;
            UnityManager.GetActiveUnityManager.LoadSceneMute("Menu");
        }
	}
	/// <summary>
	/// For an unlocked car, records its index in GlobalVars.camionElegido and starts an async load
	/// of SelectNivel; a locked car starts no load.
	/// </summary>
	public void OnGO(){

        rota.SetActive(true);

        switch (cocheActual) {


            case 1:

                if (esta1bloqueado == false)
            {
                if (!ha_pulsado)
                {
                    ha_pulsado = true;
                    GlobalVars.camionElegido = 1;
                    SceneManager.LoadSceneAsync("SelectNivel");
                }
                }

            break;


            case 2:


                    if (esta2bloqueado == false)
            {
                if (!ha_pulsado)
                {
                    ha_pulsado = true;
                    GlobalVars.camionElegido = 2;
                    SceneManager.LoadSceneAsync("SelectNivel");
                }
                }

            break;


            case 3:


                    if (esta3bloqueado == false)
            {
                if (!ha_pulsado)
                {
                    ha_pulsado = true;
                    GlobalVars.camionElegido = 3;
                    SceneManager.LoadSceneAsync("SelectNivel");
                }
                }

            break;


            case 4:


                    if (esta4bloqueado == false)
            {
                if (!ha_pulsado)
                {
                    ha_pulsado = true;
                    GlobalVars.camionElegido = 4;
                    SceneManager.LoadSceneAsync("SelectNivel");
                }
                }

            break;

        }

    }
    /// <summary>
    /// Steps to the previous car and redraws; from car 1 it wraps to car 4.
    /// </summary>
    public void OnIzq()
    {
        if (cocheActual > 1)
        {
            cocheActual--;
        }
        else {
            cocheActual = 4;
        }
        inicia_coche();
    }

    /// <summary>
    /// Steps to the next car and redraws; from car 4 it wraps to car 1.
    /// </summary>
    public void OnDer()
    {
        if (cocheActual < 4)
        {
            cocheActual++;
        }
        else {
            cocheActual = 1;
        }
        inicia_coche();
    }

	/// <summary>
	/// Hides cosas_rotando, then opens the unlock popup only if the shown car is locked.
	/// </summary>
	public void OnTapUnlock(){

        cosas_rotando.SetActive(false);

		switch (cocheActual) {

				case 1:
			break;

				case 2:
				if (esta2bloqueado==true) {
					desbloquea_coche ();
				} 
			break;

				case 3:
				if (esta3bloqueado==true) {
					desbloquea_coche ();
				}
			break;

				case 4:
				if (esta4bloqueado==true) {
					desbloquea_coche ();
				}
			break;


		}

	}
	/// <summary>
	/// Buys the shown car if the balance covers get_precio_objetivo: clears its lock flag and saved
	/// key, deducts the price, saves, redraws and closes the popups. Otherwise it switches to the
	/// insufficient-funds popup. With 1800 money, car 2 at 1500 leaves 300, while car 3 at 2000
	/// opens that popup.
	/// </summary>
	public void OnYes(){

        // Car 1 is priced at 0, so the check always passes for it and no lock flag changes.
        precio_objetivo = get_precio_objetivo();

        if (moneyActual >= precio_objetivo)
        {
		        if (cocheActual == 2) {
			        esta2bloqueado = false;
			        PlayerPrefs.SetInt ("c2Lock", 0);
		        }

		        if (cocheActual == 3) {
			        esta3bloqueado = false;
			        PlayerPrefs.SetInt ("c3Lock", 0);
		        }

		        if (cocheActual == 4) {
			        esta4bloqueado = false;
			        PlayerPrefs.SetInt ("c4Lock", 0);
		        }

                moneyActual = moneyActual - precio_objetivo;

                PlayerPrefs.SetInt("moneyActual", moneyActual);

                // Save writes the unlock and the new balance to disk at once instead of at a
                // normal quit.
                PlayerPrefs.Save();

            dinerito.text = moneyActual + "";

		        // Redrawing after the flag is cleared hides the lock overlay and enables bt_ok.
		        inicia_coche ();
                emergente_unlock.SetActive(false);
                emergente_insuficiente.SetActive(false);

                cosas_rotando.SetActive(true);

        }
        else {

            emergente_unlock.SetActive(false);
            emergente_insuficiente.SetActive(true);

            cosas_rotando.SetActive(false);
        }


	}

	public void OnNo_Back(){
        emergente_unlock.SetActive(false);
        emergente_insuficiente.SetActive(false);

        cosas_rotando.SetActive(true);
	}

	/// <summary>
	/// With a network connection and a loaded video, it shows the ad and leaves the 100 credit to
	/// OnAdReceiveReward. With no video loaded, it calls ForcePub and credits 100 at once. Offline,
	/// it closes the popups and shows a toast.
	/// </summary>
	public void OnVideo(){
        if (AndroidNativeFunctions.isConnectInternet())
        {
            if (GameObject.Find("AdMobVideoReward").GetComponent<AdMobVideoRewardScript>().isVideoLoaded() == true)
            {
                GameObject.Find("AdMobVideoReward").GetComponent<AdMobVideoRewardScript>().ShowAd();

                emergente_unlock.SetActive(false);
                emergente_insuficiente.SetActive(false);

                cosas_rotando.SetActive(true);
            }
            else
            {
                UnityManager.GetActiveUnityManager.ForcePub();

                emergente_unlock.SetActive(false);
                emergente_insuficiente.SetActive(false);

                cosas_rotando.SetActive(true);

                moneyActual = moneyActual + 100;
                PlayerPrefs.SetInt("moneyActual", moneyActual);
                dinerito.text = moneyActual + "";
            }
        }
        else {
            emergente_unlock.SetActive(false);
            emergente_insuficiente.SetActive(false);

            cosas_rotando.SetActive(true);

            AndroidNativeFunctions.ShowToast("There is no network connection");
        }


	}

	/// <summary>
	/// Opens the purchase popup; OnYes or OnNo_Back closes it.
	/// </summary>
	void desbloquea_coche(){
        emergente_unlock.SetActive(true);
        emergente_insuficiente.SetActive(false);
	}

	/// <summary>
	/// Maps car index to price: 2 is 1500, 3 is 2000, 4 is 2500, and any other index, car 1
	/// included, is 0.
	/// </summary>
	int get_precio_objetivo(){

		int precio_aux = 0;

		switch (cocheActual) {

		case 2:
			precio_aux = 1500;
			break;

		case 3:
			precio_aux = 2000;
			break;

		case 4:
			precio_aux = 2500;
			break;
		}

		return precio_aux;
	}

    /// <summary>
    /// Rewarded-video callback: closes the popups and adds 100 to the balance, which is stored in
    /// the pref and shown.
    /// </summary>
    public void OnAdReceiveReward()
    {
        emergente_unlock.SetActive(false);
        emergente_insuficiente.SetActive(false);
        moneyActual = moneyActual + 100;
        PlayerPrefs.SetInt("moneyActual", moneyActual);
        dinerito.text = moneyActual + "";
    }

    /// <summary>
    /// Closing the ad only shuts the popups; the balance changes only in OnAdReceiveReward.
    /// </summary>
    public void OnAdCloseReward()
    {
        emergente_unlock.SetActive(false);
        emergente_insuficiente.SetActive(false);

    }

    public void onErrorReward(string err)
    {
    }
}
