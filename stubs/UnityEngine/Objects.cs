// Stand-in for the Unity engine (UnityEngine.dll), which cannot run here: objects, components and
// assets, with only the members the game's scripts call and what the player needs to read the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>Destroys a game object with its components; null is ignored.</summary>
        public static void Destroy(Object obj)
        {
            // A component passed here stays in place, unlike Unity, which removes it. A game
            // object goes at once here, whereas Unity destroys it after the current Update loop.
            if (obj is GameObject go) Engine.Remove(go);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            if (target is GameObject go) go.kept = true;
        }

        /// <summary>As in Unity, a destroyed object equals null.</summary>
        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (b is null) return a.destroyed;
            if (a is null) return b.destroyed;
            return false;
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        bool active = true;
        readonly List<Component> components = new List<Component>();

        /// <summary>Objects kept across scene loads by DontDestroyOnLoad.</summary>
        public bool kept { get; internal set; }

        /// <summary>Every object gets a RectTransform, so scene and UI objects are alike here.</summary>
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<RectTransform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        /// <summary>
        /// There are no parents here, so this always equals activeSelf. In Unity a hidden parent
        /// also hides its children.
        /// </summary>
        public bool activeInHierarchy => active;

        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable is sent here, unlike Unity.
            active = value;
            if (!value) Engine.StopCoroutines(this);
        }

        public bool CompareTag(string t) => tag == t;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>A script's fields are filled by name (see Engine.Fill), then it gets Awake.</summary>
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour script)
            {
                Engine.Fill(script);
                Engine.Send(script, "Awake");
            }
            return c;
        }

        internal void Destroyed()
        {
            destroyed = true;
            foreach (var c in components) c.destroyed = true;
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.active && o.name == name);
        /// <summary>
        /// A tag that no object uses gives null here, while Unity throws for a tag not defined in
        /// the project.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.active && o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>What the player prints of this component, or null for nothing.</summary>
        public virtual string shown => null;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localEulerAngles;

        public void Rotate(Vector3 eulers) => localEulerAngles += eulers;
        public void Rotate(Vector3 axis, float angle) => Rotate(axis * angle);
        public void Translate(float x, float y, float z) => localPosition += new Vector3(x, y, z);
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public class Sprite : Object { }
    public class Texture : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class MeshRenderer : Component
    {
        Material propio;
        public Material material { get => propio ??= new Material(); set => propio = value; }
        public override string shown => propio?.mainTexture?.name ?? propio?.name;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public override string shown => text;
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public override string shown => isPlaying ? "playing" : "stopped";
    }

    public static class AudioListener
    {
        public static float volume = 1;
        public static bool pause;
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Collider : Component { }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public Color color = Color.white;
        public override string shown => text;
    }

    public class Image : Component
    {
        public Sprite sprite;
        public override string shown => sprite?.name;
    }

    public class Button : Component
    {
        public bool interactable = true;
        public override string shown => interactable ? "on" : "off";
    }

    public class Slider : Component
    {
        public float value;
        public override string shown => value.ToString(CultureInfo.InvariantCulture);
    }
}
