/*
 * Lays out each registered scene by adding scripts to objects that are found or made by name.
 * Adding a script fills its public fields with the scene's objects of those names and sends Awake
 * before the next step runs. Values that a scene file would hold are set on the script right after
 * it is added. Juegote also tags and equips the player's vehicle, the cutting zones and the
 * hazards, so that the engine's trigger and collision messages reach them.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The layout of each scene, in place of Unity's scene files: its scripts, in order, with the
/// objects their fields name (made by the engine stand-in), the starting visibility and the few
/// values a scene holds. What a script only ever shows starts hidden.
/// </summary>
public static class Escenas
{
    public static void Registra()
    {
        Engine.Register("Splash", () =>
        {
            Script<SplashController>("SplashController");
            Oculta("rota");
        });
        Engine.Register("Inicio", () =>
        {
            // The music object is kept across loads, so a return to Inicio finds it by tag and
            // does not make a second one. A hidden one would not be found.
            if (GameObject.FindGameObjectWithTag("Musica") == null)
            {
                var musica = new GameObject("Musica") { tag = "Musica" };
                musica.AddComponent<AudioSource>().Play();
                Object.DontDestroyOnLoad(musica);
            }
        });
        Engine.Register("Menu", () =>
        {
            Script<MenuController>("MenuController");
            Oculta("rota");
            var anim = Script<AnimUI>("AnimUI");
            anim.gameObject.AddComponent<Image>();
            anim.framePorSeg = 12;
            // The array was null when AddComponent filled the fields, so Fill skipped it. With its
            // length now set, the Fill below gives eight sprites named misImgs_anim[0] to
            // misImgs_anim[7].
            anim.misImgs_anim = new Sprite[8];
            Engine.Fill(anim);
        });
        Engine.Register("Settings", () => Script<SettsController>("SettsController"));
        Engine.Register("Controls", () => { });
        Engine.Register("SelectCars", () =>
        {
            Script<SelectCarsController>("SelectCarsController");
            Script<AdMobVideoRewardScript>("AdMobVideoReward");
            Script<gira_coche>("gira_coche");
            Script<mueve_flecha_izq>("mueve_flecha_izq");
            Script<mueve_flecha_der>("mueve_flecha_der");
            Oculta("emergente_unlock", "emergente_insuficiente", "rota");
        });
        Engine.Register("SelectNivel", () =>
        {
            Script<SelectNivelController>("SelectNivelController");
            Oculta("loading", "rota");
        });
        Engine.Register("Juegote", Juegote);
    }

    static void Juegote()
    {
        var juego = Script<GameController>("GameController");
        var ui = Script<UIController>("UIController");
        // One clock on the HUD, written by both scripts.
        Object.Destroy(ui.timeBar.gameObject);
        ui.timeBar = juego.tiempo;
        juego.bt_accion.interactable = false;
        Oculta("CamaraCinematica", "CamaraCinematica2", "panel_info", "flechas_final", "tapa_bt_next",
            "PauseMenu", "panel_gameover", "panel_success", "loading");

        var jugador = ui.playercito.gameObject;
        // The engine finds the vehicle by this tag to exchange trigger and collision messages with
        // each touched object. The Collider added next is what zones receive as the trigger
        // argument.
        jugador.tag = "Player";
        jugador.AddComponent<Collider>();
        jugador.AddComponent<CamerasController>();
        jugador.AddComponent<ChocaVibra>();

        // Each cutting zone prints its material's texture or material name through the
        // MeshRenderer, and reacts to the vehicle through AparcamientoController.
        foreach (var zona in juego.zona_corte)
        {
            zona.AddComponent<MeshRenderer>();
            zona.AddComponent<AparcamientoController>();
        }
        juego.zona_final.AddComponent<MeshRenderer>();
        juego.zona_final.AddComponent<FinalController>();

        // The position is set before MuevePala is added, so the script's Awake already sees it.
        Engine.Named("sierra").transform.localPosition = new Vector3(0, 7.5f, 0);
        Script<MuevePala>("sierra");
        Oculta("piedris1", "piedris2", "piedris3", "piedris4", "piedris5");
        Script<TiraPiedras>("TiraPiedras");
        Oculta("caidas_rock1", "caida_roks2");
        Script<quita_semaforo>("quita_semaforo");
        Script<establece_final>("establece_final");
        Oculta("trigger_final");
        // Named makes the rival here unless a script added above already made it through a field
        // of that name.
        Engine.Named("rival").tag = "rivales";
        Script<gira_cuchilla1>("gira_cuchilla1");
        Script<gira_cuchilla2>("gira_cuchilla2");
        Script<gira_cuchilla3>("gira_cuchilla3");
        Script<gira_cuchilla4>("gira_cuchilla4");
        Script<animaChispas>("animaChispas");
    }

    /// <summary>
    /// Makes the object if needed. AddComponent fills the script's fields and sends Awake before
    /// this returns, and a second call on the same name adds another script to that same object.
    /// </summary>
    static T Script<T>(string objeto) where T : MonoBehaviour => Engine.Named(objeto).AddComponent<T>();

    static void Oculta(params string[] objetos)
    {
        foreach (var nombre in objetos) Engine.Named(nombre).SetActive(false);
    }
}
