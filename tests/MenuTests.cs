/*
 * Drives the front-end scenes as a player would, from the splash screen through the menu,
 * settings, truck picker and level select. The tests check what each scene shows, which scene is
 * active and what PlayerPrefs holds. Each test starts with Empieza, which rewrites PlayerPrefs.txt
 * and resets GlobalVars, so no test inherits another's state. Espera steps round(seconds × 60)
 * frames, and each tap or Escape is followed by one frame.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Juego;

public class MenuTests
{
    [Fact]
    public void Splash_shows_the_spinner_at_2_s_and_opens_Inicio_at_10_s()
    {
        // 2 s is 120 frames. After 7.9 s more the total is 594 frames and the scene is still
        // Splash. Six more frames reach 600, exactly 10 s.
        Empieza("Splash");
        Espera(2);
        Assert.True(Visible("rota"));
        Espera(7.9);
        Assert.Equal("Splash", Escena);
        Espera(0.1);
        Assert.Equal("Inicio", Escena);
    }

    [Fact]
    public void Menu_opens_its_scenes_and_Back_goes_to_Inicio_destroying_the_music()
    {
        foreach (var (boton, escena) in new (System.Action<MenuController>, string)[]
            { (m => m.onNewGame(), "SelectCars"), (m => m.onSettings(), "Settings"), (m => m.onControls(), "Controls") })
        {
            // Restarting at Menu for each pair tries every button from the same state.
            Empieza("Menu");
            Pulsa(() => boton(Script<MenuController>()));
            Assert.Equal(escena, Escena);
        }

        Empieza("Inicio");
        // The music object from Inicio must survive the switch to Menu and be destroyed after
        // Escape. A destroyed Unity object compares equal to null while the reference is still
        // held, hence the == null check at the end.
        var musica = GameObject.FindGameObjectWithTag("Musica");
        Pulsa(() => UnityManager.GetActiveUnityManager.LoadSceneMute("Menu"));
        Assert.Same(musica, GameObject.FindGameObjectWithTag("Musica"));
        Atras();
        Assert.Equal("Inicio", Escena);
        Assert.True(musica == null);
    }

    [Fact]
    public void Settings_restored_at_start_buzz_when_vibration_is_switched_on_and_are_saved()
    {
        Empieza("Inicio", "sound=0", "vib=0");
        Pulsa(() => UnityManager.GetActiveUnityManager.LoadSceneMute("Menu"));
        Pulsa(Script<MenuController>().onSettings);
        Assert.Equal(("sonido_off", "vibra_off", 0f), (Muestra("bt_sonido"), Muestra("bt_vibracion"), AudioListener.volume));

        var ajustes = Script<SettsController>();
        // Vibration buzzes only when it is switched on, so the on, off, on sequence prints the
        // line, then nothing, then the line again.
        Assert.Contains("vibrates", Salida(() => Pulsa(ajustes.pulsa_vibracion)));
        Assert.Equal("vibra_on", Muestra("bt_vibracion"));
        Assert.Equal("", Salida(() => Pulsa(ajustes.pulsa_vibracion)));
        Assert.Contains("vibrates", Salida(() => Pulsa(ajustes.pulsa_vibracion)));
        Pulsa(ajustes.pulsa_sonido);
        Assert.Equal("sonido_on", Muestra("bt_sonido"));
        // The button shows on at once, but GlobalVars.sound changes only when Escape leaves
        // Settings.
        Assert.False(GlobalVars.sound);

        Atras();
        Assert.Equal(("Menu", true, true), (Escena, GlobalVars.sound, GlobalVars.vib));
        // After Quit the file must hold exactly these two lines.
        Engine.Quit();
        Assert.Equal(new[] { "sound=1", "vib=1" }, File.ReadAllLines("PlayerPrefs.txt"));
    }

    [Fact]
    public void Truck_picker_wraps_around_shows_lock_price_and_OK_and_chooses_an_unlocked_truck()
    {
        // c3Lock=0 unlocks truck 3, while trucks 2 and 4 stay locked, as their prices and the off
        // OK button show.
        Empieza("SelectCars", "c3Lock=0");
        var picker = Script<SelectCarsController>();
        Assert.Equal(("on", true), (Muestra("bt_ok"), Visible("pala1")));
        // Left from truck 1 wraps to truck 4, then right wraps back to truck 1 and right again
        // reaches truck 2.
        Pulsa(picker.OnIzq);
        Assert.Equal(("2.500", "off", true, true), (Muestra("text_block"), Muestra("bt_ok"), Visible("tap_unlock"), Visible("pala4")));
        Pulsa(picker.OnDer);
        Assert.Equal(("mat_amarillo", true, "on"), (Muestra("trozo7"), Visible("pala1"), Muestra("bt_ok")));
        Pulsa(picker.OnDer);
        Assert.Equal(("1.500", "off", "mat_verde"), (Muestra("text_sombra"), Muestra("bt_ok"), Muestra("trozo1")));
        // GO on locked truck 2 keeps the scene, while GO on truck 3 opens the level select and
        // stores 3 as the chosen truck.
        Pulsa(picker.OnGO);
        Assert.Equal("SelectCars", Escena);
        Pulsa(picker.OnDer);
        Assert.Equal(("on", false, "mat_rojo"), (Muestra("bt_ok"), Visible("ima_block"), Muestra("trozo1")));
        Pulsa(picker.OnGO);
        Assert.Equal(("SelectNivel", 3), (Escena, GlobalVars.camionElegido));
    }

    [Fact]
    public void Unlocking_a_truck_takes_its_price_and_holds_or_shows_the_not_enough_popup()
    {
        Empieza("SelectCars", "moneyActual=3500");
        var picker = Script<SelectCarsController>();
        Pulsa(picker.OnIzq);
        Pulsa(picker.OnTapUnlock);
        Assert.True(Visible("emergente_unlock"));
        Pulsa(picker.OnYes);
        // 3500 − 2500 leaves 1000, and c4Lock=0 is already in the file before any Quit.
        Assert.Equal(("1000", "on", false), (Muestra("dinerito"), Muestra("bt_ok"), Visible("emergente_unlock")));
        Assert.Contains("c4Lock=0", File.ReadAllLines("PlayerPrefs.txt"));

        // Truck 3 costs 2.000, more than the 1000 left, so Yes shows the not-enough popup and
        // takes nothing.
        Pulsa(picker.OnIzq);
        Assert.Equal("2.000", Muestra("text_block"));
        Pulsa(picker.OnTapUnlock);
        Pulsa(picker.OnYes);
        Assert.Equal((true, false, "1000"), (Visible("emergente_insuficiente"), Visible("emergente_unlock"), Muestra("dinerito")));
        Pulsa(picker.OnNo_Back);

        // Arranca restarts without rewriting PlayerPrefs.txt, so the unlock and the 1000 coins
        // must persist.
        Arranca("SelectCars");
        Pulsa(Script<SelectCarsController>().OnIzq);
        Assert.Equal(("on", "1000"), (Muestra("bt_ok"), Muestra("dinerito")));
    }

    [Fact]
    public void Coins_from_the_rewarded_video_and_from_the_forced_ad_are_kept()
    {
        // Each OnVideo tap adds 100 coins, the first through the rewarded video and the second
        // through the interstitial. The 250 must still show after leaving and re-entering the
        // picker.
        Empieza("SelectCars", "moneyActual=50");
        var picker = Script<SelectCarsController>();
        Assert.Contains("rewarded video", Salida(() => Pulsa(picker.OnVideo)));
        Assert.Equal("150", Muestra("dinerito"));
        Assert.Contains("interstitial", Salida(() => Pulsa(picker.OnVideo)));
        Assert.Equal("250", Muestra("dinerito"));

        Pulsa(picker.onBack);
        Pulsa(Script<MenuController>().onNewGame);
        Assert.Equal("250", Muestra("dinerito"));
    }

    [Fact]
    public void Escape_closes_the_popups_before_leaving_the_truck_picker()
    {
        // Truck 2 is locked, so its unlock popup can open. The first Escape only closes the popup,
        // and the second leaves for Menu.
        Empieza("SelectCars");
        Pulsa(Script<SelectCarsController>().OnDer);
        Pulsa(Script<SelectCarsController>().OnTapUnlock);
        Atras();
        Assert.Equal(("SelectCars", false, true), (Escena, Visible("emergente_unlock"), Visible("cosas_rotando")));
        Atras();
        Assert.Equal("Menu", Escena);
    }

    [Fact]
    public void Level_select_uncovers_the_saved_levels_loads_the_chosen_one_and_Back_returns()
    {
        // With nivelJuego=3, the first three nivel_game_ob objects are hidden and the last three
        // are shown.
        Empieza("SelectNivel", "nivelJuego=3");
        Assert.Equal(new[] { false, false, false, true, true, true }, Enumerable.Range(0, 6).Select(i => Visible("nivel_game_ob[" + i + "]")));
        Pulsa(() => Script<SelectNivelController>().pulsa_nivel(2));
        // Escape while loading doesn't leave. At 16.8 s the bar is full but the scene is still
        // SelectNivel, and at 17.0 s Juegote opens with level 2, inside Nivel's 17.1 s wait.
        Atras();
        Espera(16.8);
        Assert.Equal(("SelectNivel", "100", "100%"), (Escena, Muestra("barra_loading"), Muestra("porcentajer")));
        Espera(0.2);
        Assert.Equal(("Juegote", 2), (Escena, GlobalVars.nivel));

        // With only level 1 saved, level 2 shows no loading, and Escape returns to SelectCars.
        Empieza("SelectNivel", "nivelJuego=1");
        Pulsa(() => Script<SelectNivelController>().pulsa_nivel(2));
        Assert.False(Visible("loading"));
        Atras();
        Assert.Equal("SelectCars", Escena);
    }

    [Fact]
    public void Decorations_move()
    {
        // 2.55 s is 153 frames, by which point the menu animation shows misImgs_anim[6].
        Empieza("Menu");
        Espera(2.55);
        Assert.Equal("misImgs_anim[6]", Muestra("AnimUI"));

        // At 60 frames the car has turned to 42 degrees. Seven frames later the arrows are at
        // least 20 out on each side, and 72 frames after that the right arrow is back under 1.
        Empieza("SelectCars");
        Espera(1);
        Assert.Equal(42f, O("gira_coche").transform.localEulerAngles.y, 2);
        Espera(7 / 60.0);
        Assert.True(O("mueve_flecha_der").transform.localPosition.x >= 20);
        Assert.True(O("mueve_flecha_izq").transform.localPosition.x <= -20);
        Espera(1.2);
        Assert.True(O("mueve_flecha_der").transform.localPosition.x < 1);

        // 0.45 s is 27 frames, enough for the sparks to swap from chis1 to chis3 and for blade 4
        // to turn −8.7 degrees per frame.
        Empieza("Juegote");
        Assert.Equal((true, false), (Visible("chis1"), Visible("chis3")));
        Espera(0.45);
        Assert.Equal((false, true), (Visible("chis1"), Visible("chis3")));
        Assert.Equal(-8.7f * 27, O("gira_cuchilla4").transform.localEulerAngles.z, 2);
    }
}
