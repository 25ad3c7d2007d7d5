/*
 * Plays Juegote levels through Juego's helpers. Most tests reach a level from the level select
 * with Nivel, which already waits out the 17.1 s of loading, then close the info panel with
 * ok_info. From there they park, cut, finish, pause or let the clock run. The asserts check shown
 * objects, GlobalVars, PlayerPrefs and Time.timeScale.
 */
using System;
using UnityEngine;
using Xunit;
using static Juego;

public class NivelTests
{
    [Fact]
    public void Each_level_sets_its_clock_cuts_and_zone_and_the_info_panel_holds_the_clock()
    {
        // Each row holds a level's shown clock, its cuts left and the first of five zona_corte
        // slots, one of which must be active. Only levels 1 to 4 show parte_flechas[0].
        var niveles = new[] { ("01.50", 1, 0), ("01.45", 1, 6), ("02.00", 2, 6), ("02.45", 2, 12), ("01.45", 3, 0), ("02.40", 3, 6) };
        for (int n = 1; n <= 6; n++)
        {
            Nivel(n);
            var (reloj, cortes, desde) = niveles[n - 1];
            Assert.Equal((reloj, cortes.ToString(), n < 5), (Muestra("tiempo"), Muestra("texto_rocas_faltantes"), Visible("parte_flechas[0]")));
            Assert.InRange(Array.FindIndex(Script<GameController>().zona_corte, z => z.activeSelf), desde, desde + 4);
        }

        // Truck 4 shows pala4 instead of pala1 and paints trozo5 with mat_azul.
        Nivel(1, camion: 4);
        Assert.Equal((true, false, "mat_azul"), (Visible("pala4"), Visible("pala1"), Muestra("trozo5")));
        Assert.Equal((true, "ima_text1"), (Visible("panel_info"), Muestra("ima_text")));
        // The clock holds at 110 s, shown as 01.50, while the info panel stays open. One second
        // after the panel closes it has dropped below 109.1.
        Espera(2);
        Assert.Equal(110f, GlobalVars.tiempo_nivel);
        Pulsa(Script<UIController>().ok_info);
        Espera(1);
        Assert.Equal((false, "playing"), (Visible("panel_info"), Muestra("musikota")));
        Assert.True(GlobalVars.tiempo_nivel < 109.1f);
    }

    [Fact]
    public void Parking_enables_the_cut_and_cutting_runs_the_saw_breaks_the_rock_and_loads_the_truck()
    {
        Nivel(1);
        var juego = Script<GameController>();
        Pulsa(Script<UIController>().ok_info);
        Assert.Equal("off", Muestra("bt_accion"));
        var zona = Array.Find(juego.zona_corte, z => z.activeSelf);
        // Entering and leaving before a frame leaves the zone red and the action button off. Only
        // staying in turns the zone green, enables the button and vibrates.
        Engine.Enter(zona);
        Engine.Leave(zona);
        Engine.Frame();
        Assert.Equal(("rojo", "off"), (Muestra(zona.name), Muestra("bt_accion")));
        Assert.Contains("vibrates", Salida(() => { Engine.Enter(zona); Engine.Frame(); }));
        Assert.Equal(("verde", "on"), (Muestra(zona.name), Muestra("bt_accion")));

        // Cutting hides the zone, drops the count to 0, disables the button and switches to the
        // cinematic camera.
        Pulsa(juego.pulsa_accion);
        Assert.Equal((false, "0", "off", true), (zona.activeSelf, Muestra("texto_rocas_faltantes"), Muestra("bt_accion"), Visible("CamaraCinematica")));
        // Timeline from the tap: by 3.2 s the saw is down and sparking, and by 9.5 s the rock is
        // broken under the second camera. By 17.9 s the rocks fall and parte_juego is 2, and by
        // 20.9 s the saw is back at 7.5.
        Espera(3.2);
        Assert.True(O("sierra").transform.localPosition.y <= 0);
        Assert.True(O("chispa1").GetComponent<ParticleSystem>().enableEmission);
        Espera(6.3);
        Assert.Equal((false, true, true), (Visible("pedrulo"), Visible("piedris1"), Visible("CamaraCinematica2")));
        Espera(8.4);
        Assert.Equal((true, true, 2), (Visible("caidas_rock1"), Visible("caida_roks2"), GlobalVars.parte_juego));
        Assert.Equal((true, true, false, "ima_text2"), (Visible("zona_final"), Visible("cuerpo_camion"), Visible("cuerpo_grua"), Muestra("ima_text")));
        Espera(3);
        Assert.Equal(7.5f, O("sierra").transform.localPosition.y, 1);
    }

    [Fact]
    public void Each_cut_but_the_last_shows_the_next_zone_and_brings_the_rock_back()
    {
        Nivel(3);
        Pulsa(Script<UIController>().ok_info);
        // Level 3 needs two cuts. After the first, the count is 1, the next zone lies in slots 12
        // to 16, and within 10 s the rock returns while parte_juego stays 1.
        Corta();
        Assert.Equal("1", Muestra("texto_rocas_faltantes"));
        Assert.InRange(Array.FindIndex(Script<GameController>().zona_corte, z => z.activeSelf), 12, 16);
        Espera(10);
        Assert.Equal((true, false, 1), (Visible("pedrulo"), Visible("piedris1"), GlobalVars.parte_juego));
        Corta();
        Assert.Equal("0", Muestra("texto_rocas_faltantes"));
        Espera(18);
        Assert.Equal((true, 2), (Visible("piedris2"), GlobalVars.parte_juego));
    }

    [Fact]
    public void Staying_201_physics_steps_in_the_finish_zone_wins_and_pays_100_coins()
    {
        Nivel(1, prefs: "moneyActual=40");
        Pulsa(Script<UIController>().ok_info);
        Corta();
        Espera(18);
        Pulsa(Script<UIController>().ok_info);
        var final = O("zona_final");
        // Leaving after 3 s restarts the count, so the zone turns red and no success follows.
        Engine.Enter(final);
        Espera(3);
        Engine.Leave(final);
        Espera(1.5);
        Assert.Equal(("rojo", false), (Muestra("zona_final"), Visible("panel_success")));
        // 1 + 237 frames back in are still short of the 201 physics steps, and 6 frames more pass
        // them, which pays 40 + 100 = 140 coins and stops time.
        Engine.Enter(final);
        Engine.Frame();
        Espera(3.95);
        Assert.False(Visible("panel_success"));
        Espera(0.1);
        Assert.Equal((true, 140, 0f), (Visible("panel_success"), Pref("moneyActual"), Time.timeScale));
    }

    [Fact]
    public void The_clock_counts_down_and_running_out_ends_the_game_until_it_restarts()
    {
        Nivel(1);
        Pulsa(Script<UIController>().ok_info);
        // 110 − 34.6 leaves 75.4 s, shown as 01.15. At 100.1 s the text is red, and within 10 s
        // more the clock runs out, vibrates, shows 00:00 and stops time.
        Espera(34.6);
        Assert.Equal("01.15", Muestra("tiempo"));
        Espera(65.5);
        Assert.Equal(Color.red, O("tiempo").GetComponent<UnityEngine.UI.Text>().color);
        Assert.Contains("vibrates", Salida(() => Espera(10)));
        Assert.Equal((true, "00:00", 0f), (Visible("panel_gameover"), Muestra("tiempo"), Time.timeScale));
        // Restarting reloads Juegote with the clock back at 01.50.
        Pulsa(Script<UIController>().reinicia_juego);
        Assert.Equal(("Juegote", "01.50", false), (Escena, Muestra("tiempo"), Visible("panel_gameover")));
    }

    [Fact]
    public void Back_pauses_the_crane_stage_and_resumes_it()
    {
        Nivel(1);
        Pulsa(Script<UIController>().ok_info);
        // The first Escape zeroes time and volume, and the clock holds through 2 s. The second
        // Escape restores volume, and more than 0.9 s runs off in 1 s.
        Atras();
        Assert.Equal((true, 0f, 0f), (Visible("PauseMenu"), Time.timeScale, AudioListener.volume));
        var reloj = GlobalVars.tiempo_nivel;
        Espera(2);
        Assert.Equal(reloj, GlobalVars.tiempo_nivel);
        Atras();
        Espera(1);
        Assert.Equal((false, 1f), (Visible("PauseMenu"), AudioListener.volume));
        Assert.True(GlobalVars.tiempo_nivel < reloj - 0.9f);
    }

    [Fact]
    public void After_success_the_next_level_or_exit_saves_progress_up_to_level_6()
    {
        // With level 1 saved, next_level raises nivelJuego to 2, freezes the player and loads
        // level 2 within 17.1 s.
        Nivel(1, 1);
        Pulsa(Script<UIController>().next_level);
        Assert.Equal((2, true, RigidbodyConstraints.FreezeAll), (Pref("nivelJuego"), Visible("loading"), O("playercito").GetComponent<Rigidbody>().constraints));
        Espera(17.1);
        Assert.Equal(("Juegote", "01.45"), (Escena, Muestra("tiempo")));

        // Exit goes to Inicio without lowering the saved 3, while GlobalVars.nivel becomes 2.
        Nivel(1, 3);
        Pulsa(Script<UIController>().exit_finalizado);
        Assert.Equal(("Inicio", 3, 2), (Escena, Pref("nivelJuego"), GlobalVars.nivel));

        // At level 6 the next button is covered, and next_level leaves both values at 6.
        Nivel(6, 6);
        Assert.Equal((true, "spt_vacio"), (Visible("tapa_bt_next"), Muestra("bt_next")));
        Pulsa(Script<UIController>().next_level);
        Assert.Equal((6, 6), (Pref("nivelJuego"), GlobalVars.nivel));
    }

    [Fact]
    public void Change_camera_cycles_the_players_cameras()
    {
        Empieza("Juegote");
        var ui = Script<UIController>();
        // Three taps cycle through camera1 alone, camera2 alone, then neither.
        foreach (var (camara1, camara2) in new[] { (true, false), (false, true), (false, false) })
        {
            Pulsa(ui.changeCamera);
            Assert.Equal((camara1, camara2), (Visible("camera1"), Visible("camera2")));
        }
    }

    [Fact]
    public void Bumping_a_rival_vibrates_only_with_vibration_on()
    {
        Empieza("Juegote");
        Assert.Contains("vibrates", Salida(() => Engine.Hit(O("rival"))));
        Assert.Equal("", Salida(() => Engine.Hit(O("zona_final"))));
        // The next Arranca resets vib along with the rest of GlobalVars.
        GlobalVars.vib = false;
        Assert.Equal("", Salida(() => Engine.Hit(O("rival"))));
    }

    [Fact]
    public void The_HUD_shows_the_saved_coins_and_refreshes()
    {
        Empieza("Juegote", "moneyActual=300");
        Assert.Equal("300", Muestra("moneyPickedBar"));
        PlayerPrefs.SetInt("moneyActual", 420);
        // refreshMoney rereads the saved coins into the bar.
        Pulsa(Script<UIController>().refreshMoney);
        Assert.Equal("420", Muestra("moneyPickedBar"));
    }
}
