/*
 * Drives the game from standard input: each line becomes one action, the engine advances one or
 * more frames, and the on-screen changes are printed. The screen is held as a list of name and
 * value pairs. Muestra prints the pairs that were not in the previous snapshot and then keeps the
 * new one. The engine's loaded hook replaces the snapshot with the freshly laid-out scene, so
 * after a load only what changed since the layout is printed, under the scene's name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The console player, in place of Unity's: starts the game at Splash, turns typed lines into
/// taps, keys and drives, and prints what changed on screen after each line.
/// </summary>
public static class Program
{
    /// <summary>The buttons that a script holds, by the method they call.</summary>
    static readonly Dictionary<string, string> botones = new Dictionary<string, string>
    {
        ["pulsa_accion"] = "bt_accion",
        ["OnGO"] = "bt_ok",
    };

    /// <summary>
    /// The snapshot to compare against, set on each load and after each print.
    /// </summary>
    static List<(string clave, string valor)> antes;
    /// <summary>
    /// The name of a scene loaded since the last print, or null.
    /// </summary>
    static string cargada;

    public static void Main()
    {
        Escenas.Registra();
        Engine.loaded = () =>
        {
            // Runs inside Engine.Start, or inside a Frame that performs a pending load, after the
            // layout and before the scripts' Start.
            antes = Pantalla();
            cargada = SceneManager.GetActiveScene().name;
        };
        Engine.Start("Splash");
        Muestra();
        string linea;
        while ((linea = Console.ReadLine()) != null)
        {
            var partes = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (partes.Length == 0) continue;
            if (partes[0] == "quit") break;
            var arg = partes.Length > 1 ? partes[1] : null;
            switch (partes[0])
            {
                case "wait":
                    // Frames are 1/60 s, so wait 1.5 runs 90 frames and wait 0.01 rounds 0.6 up to
                    // 1 frame.
                    for (int i = (int)Math.Round(double.Parse(arg, CultureInfo.InvariantCulture) * 60); i > 0; i--) Engine.Frame();
                    break;
                case "tap":
                    Pulsa(arg, partes.Length > 2 ? partes[2] : null);
                    Engine.Frame();
                    break;
                case "back":
                    Engine.Press(KeyCode.Escape);
                    Engine.Frame();
                    break;
                case "enter":
                case "leave":
                case "hit":
                    var objeto = GameObject.Find(arg ?? "");
                    if (objeto == null)
                    {
                        Console.WriteLine("no " + arg + " on screen");
                        // continue skips Muestra, so nothing else is printed for this line.
                        continue;
                    }
                    if (partes[0] == "enter") Engine.Enter(objeto);
                    else if (partes[0] == "leave") Engine.Leave(objeto);
                    else Engine.Hit(objeto);
                    Engine.Frame();
                    break;
                default:
                    Console.WriteLine("commands: wait S, tap METHOD [ARG], back, enter ZONE, leave ZONE, hit NAME, quit");
                    continue;
            }
            Muestra();
        }
        Engine.Quit();
    }

    /// <summary>Presses the button that calls the method, on the first script that has it.</summary>
    static void Pulsa(string metodo, string arg)
    {
        // OrderBy is stable and false sorts first. Scripts on scene objects are therefore searched
        // before those kept across loads, each group in creation order.
        var scripts = Engine.Objects.OrderBy(o => o.kept).SelectMany(o => o.GetComponents<MonoBehaviour>());
        // DeclaredOnly leaves out public methods inherited from MonoBehaviour and its bases, so a
        // name like StartCoroutine is not matched.
        var (script, m) = scripts.Select(s => (s, s.GetType().GetMethod(metodo ?? "", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)))
            .FirstOrDefault(p => p.Item2 != null);
        if (m == null)
        {
            Console.WriteLine("no button calls " + metodo);
            return;
        }
        // When the button is not on screen, the null-conditional gives null and the press goes
        // ahead. Only an active button that is off stops it.
        if (botones.TryGetValue(metodo, out var boton) && GameObject.Find(boton)?.GetComponent<Button>().interactable == false)
        {
            Console.WriteLine(boton + " is off");
            return;
        }
        var parametros = m.GetParameters();
        try
        {
            // Every parameter gets the one typed argument converted: for tap M 2, with M taking an
            // int, the int 2 is passed. A missing argument gives null, which fails for a value
            // type and is reported below.
            m.Invoke(script, parametros.Select(p => Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
        }
        catch (Exception e)
        {
            // Invoke wraps whatever the method throws, so the inner message is printed when there
            // is one.
            Console.WriteLine(metodo + ": " + (e.InnerException ?? e).Message);
        }
    }

    /// <summary>What is on screen: each object shown or hidden, and what its components show.</summary>
    static List<(string clave, string valor)> Pantalla()
    {
        var pantalla = new List<(string, string)>();
        foreach (var o in Engine.Objects)
        {
            pantalla.Add((o.name, o.activeSelf ? "+" : "-"));
            // Only components with something to show add a pair. It is keyed by the object's name
            // plus a colon, so it cannot match the object's visibility pair.
            foreach (var c in o.GetComponents<Component>().Where(c => c.shown != null))
            {
                pantalla.Add((o.name + ": ", c.shown));
            }
        }
        pantalla.Add(("volume: ", AudioListener.volume.ToString(CultureInfo.InvariantCulture)));
        return pantalla;
    }

    static void Muestra()
    {
        if (cargada != null) Console.WriteLine("scene " + cargada);
        cargada = null;
        var ahora = Pantalla();
        // Except is a set difference: pairs unchanged since the last print are not repeated,
        // identical new pairs print once, and a pair that disappeared prints nothing.
        foreach (var (clave, valor) in ahora.Except(antes))
        {
            // Visibility pairs print as +name or -name, and the others as name: value.
            Console.WriteLine(valor == "+" || valor == "-" ? valor + clave : clave + valor);
        }
        antes = ahora;
    }
}
