using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game as the player does: its own scene layouts, frames, taps and keys.</summary>
static class Juego
{
    /// <summary>GlobalVars as a new start of the game holds them.</summary>
    static readonly (FieldInfo, object)[] inicial = typeof(GlobalVars).GetFields(BindingFlags.Public | BindingFlags.Static).Select(f => (f, f.GetValue(null))).ToArray();

    /// <summary>Starts the game at a scene with PlayerPrefs.txt holding these KEY=VALUE lines.</summary>
    public static void Empieza(string escena, params string[] prefs)
    {
        File.WriteAllLines("PlayerPrefs.txt", prefs);
        Arranca(escena);
    }

    /// <summary>A new start of the game: the static state is new, PlayerPrefs.txt is read again.</summary>
    public static void Arranca(string escena)
    {
        foreach (var (campo, valor) in inicial) campo.SetValue(null, valor);
        Escenas.Registra();
        Engine.Start(escena);
    }

    /// <summary>Plays level n from the level select, with the given levels unlocked and truck chosen.</summary>
    public static void Nivel(int n, int guardado = 6, int camion = 1, params string[] prefs)
    {
        Empieza("SelectNivel", prefs.Append("nivelJuego=" + guardado).ToArray());
        GlobalVars.camionElegido = camion;
        Pulsa(() => Script<SelectNivelController>().pulsa_nivel(n));
        Espera(17.1);
    }

    /// <summary>Parks in the cut zone that shows and cuts.</summary>
    public static void Corta()
    {
        Engine.Enter(Script<GameController>().zona_corte.Single(z => z.activeSelf));
        Engine.Frame();
        Pulsa(Script<GameController>().pulsa_accion);
    }

    public static void Espera(double segundos)
    {
        for (int i = (int)Math.Round(segundos * 60); i > 0; i--) Engine.Frame();
    }

    public static void Pulsa(Action boton)
    {
        boton();
        Engine.Frame();
    }

    public static void Atras()
    {
        Engine.Press(KeyCode.Escape);
        Engine.Frame();
    }

    /// <summary>What the player prints to the console meanwhile.</summary>
    public static string Salida(Action accion)
    {
        var antes = Console.Out;
        var salida = new StringWriter();
        Console.SetOut(salida);
        try { accion(); } finally { Console.SetOut(antes); }
        return salida.ToString();
    }

    public static T Script<T>() => Engine.Objects.Select(o => o.GetComponent<T>()).First(s => s != null);
    public static GameObject O(string nombre) => Engine.Objects.First(o => o.name == nombre);
    public static bool Visible(string nombre) => O(nombre).activeSelf;
    public static string Muestra(string nombre) => O(nombre).GetComponents<Component>().Last(c => c.shown != null).shown;
    public static string Escena => SceneManager.GetActiveScene().name;
    public static int Pref(string clave) => PlayerPrefs.GetInt(clave, -1);
}
