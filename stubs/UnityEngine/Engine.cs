// Stand-in for the Unity engine (UnityEngine.dll), which cannot run here: the frame loop, physics
// steps, coroutines, scene loading and laying out, plus the engine's plain static services.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// What the Unity player does for the scripts: runs frames, loads the scenes that the player
    /// registers, lays them out, and passes on trigger and collision messages.
    /// </summary>
    public static class Engine
    {
        const double paso = 0.02, margen = 1e-6;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> escenas = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), Object> assets = new Dictionary<(Type, string), Object>();
        static readonly Dictionary<(Type, string), MethodInfo> mensajes = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<Rutina> rutinas = new List<Rutina>();
        static readonly List<GameObject> dentro = new List<GameObject>();
        internal static readonly HashSet<KeyCode> soltadas = new HashSet<KeyCode>();
        internal static string escena, pendiente;
        static double ahora, fisica;
        static int frame;

        class Rutina
        {
            public MonoBehaviour dueno;
            public IEnumerator cuerpo;
            public double hasta;
            public int frame;
        }

        /// <summary>Called after a scene is laid out, before its scripts start.</summary>
        public static Action loaded;

        public static IReadOnlyList<GameObject> Objects => objects;

        public static void Register(string scene, Action layout) => escenas[scene] = layout;

        /// <summary>Starts the game anew at a scene: every object goes, PlayerPrefs are read again.</summary>
        public static void Start(string scene)
        {
            foreach (var o in objects.ToArray()) Remove(o);
            soltadas.Clear();
            pendiente = null;
            Time.timeScale = 1;
            AudioListener.volume = 1;
            AudioListener.pause = false;
            PlayerPrefs.valores = null;
            Load(scene);
        }

        /// <summary>Writes PlayerPrefs, as Unity does when the game quits.</summary>
        public static void Quit() => PlayerPrefs.Save();

        static void Load(string scene)
        {
            foreach (var o in objects.Where(o => !o.kept).ToArray()) Remove(o);
            assets.Clear();
            escena = scene;
            Time.timeSinceLevelLoad = 0;
            escenas[scene]();
            loaded?.Invoke();
            Arranca();
        }

        /// <summary>Start for the scripts not yet started, on shown objects: in each frame, and as a scene is loaded.</summary>
        static void Arranca()
        {
            foreach (var s in Scripts().Where(s => !s.started))
            {
                s.started = true;
                Send(s, "Start");
            }
        }

        /// <summary>One frame of 1/60 s: Start, physics steps, Update, coroutines, then a pending load.</summary>
        public static void Frame()
        {
            frame++;
            float dt = Time.timeScale / 60f;
            ahora += dt;
            fisica += dt;
            Time.timeSinceLevelLoad += dt;
            Time.deltaTime = dt;
            Arranca();
            while (fisica >= paso - margen)
            {
                fisica -= paso;
                Time.deltaTime = (float)paso;
                foreach (var s in Scripts().Where(s => s.started)) Send(s, "FixedUpdate");
                foreach (var zona in dentro.ToArray()) Touch(zona, "OnTriggerStay");
            }
            Time.deltaTime = dt;
            foreach (var s in Scripts().Where(s => s.started)) Send(s, "Update");
            foreach (var r in rutinas.ToArray())
            {
                if (r.frame < frame && ahora >= r.hasta - margen && r.dueno.gameObject.activeInHierarchy && !r.dueno.destroyed && !Step(r)) rutinas.Remove(r);
            }
            soltadas.Clear();
            if (pendiente != null)
            {
                var p = pendiente;
                pendiente = null;
                Load(p);
            }
        }

        /// <summary>The key is released in the next frame.</summary>
        public static void Press(KeyCode key) => soltadas.Add(key);

        /// <summary>The player's vehicle drives into a trigger zone: it gets OnTriggerEnter, then OnTriggerStay each physics step.</summary>
        public static void Enter(GameObject zona)
        {
            if (dentro.Contains(zona)) return;
            dentro.Add(zona);
            Touch(zona, "OnTriggerEnter");
        }

        public static void Leave(GameObject zona)
        {
            if (dentro.Remove(zona)) Touch(zona, "OnTriggerExit");
        }

        /// <summary>The player's vehicle bumps into another object: both get OnCollisionEnter.</summary>
        public static void Hit(GameObject otro) => Touch(otro, "OnCollisionEnter", b => new Collision { gameObject = b });

        /// <summary>Sends the message to the scripts of the object and of the player's vehicle, each about the other.</summary>
        static void Touch(GameObject otro, string mensaje, Func<GameObject, object> sobre = null)
        {
            var jugador = GameObject.FindGameObjectWithTag("Player");
            if (jugador is null || !otro.activeInHierarchy) return;
            foreach (var (a, b) in new[] { (otro, jugador), (jugador, otro) })
            {
                foreach (var s in a.GetComponents<MonoBehaviour>()) Send(s, mensaje, sobre == null ? b.GetComponent<Collider>() : sobre(b));
            }
        }

        /// <summary>Finds the scene's object of that name, shown or hidden, or makes it.</summary>
        public static GameObject Named(string name) => objects.FirstOrDefault(o => o.name == name) ?? new GameObject(name);

        /// <summary>
        /// Stands in for the references a scene file holds: each public field of the script that is
        /// still null and holds a GameObject, a component or an asset gets the scene's object of the
        /// field's name; an array keeps its length and gets name[i] elements.
        /// </summary>
        public static void Fill(MonoBehaviour script)
        {
            foreach (var f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.GetValue(script) is Array lista && f.FieldType.IsArray)
                {
                    for (int i = 0; i < lista.Length; i++)
                    {
                        if (lista.GetValue(i) is null) lista.SetValue(Hecho(f.FieldType.GetElementType(), f.Name + "[" + i + "]"), i);
                    }
                }
                else if (f.GetValue(script) is null && Hecho(f.FieldType, f.Name) is object valor)
                {
                    f.SetValue(script, valor);
                }
            }
        }

        static object Hecho(Type tipo, string name)
        {
            if (tipo == typeof(GameObject)) return Named(name);
            if (typeof(Component).IsAssignableFrom(tipo))
            {
                var go = Named(name);
                return go.GetComponent(tipo) ?? go.AddComponent(tipo);
            }
            if (tipo == typeof(Sprite) || tipo == typeof(Texture) || tipo == typeof(Material))
            {
                if (!assets.TryGetValue((tipo, name), out var asset))
                {
                    asset = assets[(tipo, name)] = (Object)Activator.CreateInstance(tipo);
                    asset.name = name;
                }
                return asset;
            }
            return null;
        }

        static MonoBehaviour[] Scripts() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray();

        /// <summary>Calls the script's method of that name, private or public, as Unity sends a message.</summary>
        internal static void Send(MonoBehaviour s, string mensaje, object arg = null)
        {
            if (s.destroyed || !s.gameObject.activeInHierarchy) return;
            if (!mensajes.TryGetValue((s.GetType(), mensaje), out var m))
            {
                m = mensajes[(s.GetType(), mensaje)] = s.GetType().GetMethod(mensaje, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                m?.Invoke(s, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }

        internal static void StartCoroutine(MonoBehaviour dueno, IEnumerator cuerpo)
        {
            var r = new Rutina { dueno = dueno, cuerpo = cuerpo, frame = frame };
            if (Step(r)) rutinas.Add(r);
        }

        /// <summary>Runs a coroutine to its next yield; false when it has ended.</summary>
        static bool Step(Rutina r)
        {
            if (!r.cuerpo.MoveNext()) return false;
            r.hasta = ahora + (r.cuerpo.Current is WaitForSeconds w ? w.seconds : 0);
            return true;
        }

        internal static void StopCoroutines(GameObject go) => rutinas.RemoveAll(r => r.dueno.gameObject == go);

        internal static void Remove(GameObject go)
        {
            objects.Remove(go);
            dentro.Remove(go);
            StopCoroutines(go);
            go.Destroyed();
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
        public static float timeSinceLevelLoad;
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        public static bool GetKeyUp(KeyCode key) => Engine.soltadas.Contains(key);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>Kept as KEY=VALUE lines in PlayerPrefs.txt, in the folder the game is started from.</summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> valores;

        static string Fichero => Path.Combine(Environment.CurrentDirectory, "PlayerPrefs.txt");

        static Dictionary<string, int> Valores => valores ??= !File.Exists(Fichero) ? new Dictionary<string, int>()
            : File.ReadAllLines(Fichero).Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0].Trim(), p => int.Parse(p[1]));

        public static int GetInt(string key, int defaultValue) => Valores.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Valores[key] = value;
        public static void Save() => File.WriteAllLines(Fichero, Valores.Select(p => p.Key + "=" + p.Value));
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Random
    {
        static readonly System.Random azar = new System.Random();

        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int min, int max) => azar.Next(min, max);
    }

    public static class Mathf
    {
        public static float Floor(float f) => (float)Math.Floor(f);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 back => new Vector3(0, 0, -1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Vector2
    {
        public float x, y;
        public static implicit operator Vector2(Vector3 v) => new Vector2 { x = v.x, y = v.y };
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1, 0, 0, 1);
        public static Color white => new Color(1, 1, 1, 1);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>The scenes swap at the end of the frame.</summary>
        public static void LoadSceneAsync(string sceneName) => Engine.pendiente = sceneName;
        public static Scene GetActiveScene() => new Scene { name = Engine.escena };
    }
}

namespace UnityEngine.Assertions.Must
{
    /// <summary>The namespace TiraPiedras names; it calls nothing in it.</summary>
    public static class MustExtensions { }
}
