// A plain stand-in for the Unity engine: transforms, camera, colliders, renderers, GUI, input,
// preferences, scenes, UI text and pointer events, as far as the game's scripts, the example and
// the tests call them. What the host reads is noted where it is kept.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        Vector3 local;
        Transform up;
        internal readonly List<Transform> children = new List<Transform>();
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>A child follows its parent's position.</summary>
        public Vector3 position { get => up ? up.position + local : local; set => local = up ? value - up.position : value; }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        public Transform parent
        {
            get => up;
            set
            {
                Vector3 at = position;
                up?.children.Remove(this);
                up = value;
                up?.children.Add(this);
                position = at;
            }
        }

        /// <summary>The old overload: the angle is in radians.</summary>
        public void RotateAround(Vector3 axis, float angle) => rotation = Quaternion.AngleAxis(angle * 180 / (float)Math.PI, axis) * rotation;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000;
        public float aspect => (float)Screen.width / Screen.height;
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        public override Bounds bounds => new Bounds(transform.position + center, size);
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public void SetTexture(string name, Texture value) => textures[name] = value;
        public Texture GetTexture(string name) => textures.GetValueOrDefault(name);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer { }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    public static class GUI
    {
        /// <summary>What was drawn in the current frame, for the host to read.</summary>
        public static readonly List<(Rect position, Texture image)> drawn = new List<(Rect, Texture)>();
        public static void DrawTexture(Rect position, Texture image) => drawn.Add((position, image));
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>The host presses a key for the next frame.</summary>
        public static void Press(KeyCode key) => down.Add(key);
    }

    public static class Application
    {
        /// <summary>Whether a script asked to quit, for the host to read.</summary>
        public static bool QuitAsked { get; internal set; }
        public static void Quit() => QuitAsked = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => values.GetValueOrDefault(key, defaultValue);
        public static void SetInt(string key, int value) => values[key] = value;
        public static void Save() { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    /// <summary>No scene files exist: loading records the scene asked for.</summary>
    public static class SceneManager
    {
        internal static Scene active;
        public static void LoadScene(string sceneName) => active = new Scene { name = sceneName, buildIndex = -1 };
        public static void LoadScene(int sceneBuildIndex) => active = new Scene { buildIndex = sceneBuildIndex };
        public static Scene GetActiveScene() => active;
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public int pointerId;
        public override string ToString() => "pointerId: " + pointerId;
    }
}
