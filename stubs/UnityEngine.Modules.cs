// Stand-in for the Unity engine's modules: physics, animation, audio, particles, rendering, JSON, UI,
// events, the event system, timelines and scenes. Unity is not on any registry here; this is written
// from what the game's scripts in src/ call. Physics is not simulated and nothing is drawn or heard:
// each member keeps the state that Unity would give it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum ForceMode { Impulse }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1;

        public void AddForce(Vector3 force, ForceMode mode) => velocity += force / mass;
        public void AddTorque(Vector3 torque, ForceMode mode) => angularVelocity += torque / mass;
    }

    // An axis-aligned box around the object's position.
    public class Collider : Component
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal bool Hit(Vector3 origin, Vector3 direction, out float distance)
        {
            Vector3 min = transform.position + center - size / 2;
            float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { min.x + size.x, min.y + size.y, min.z + size.z };
            float near = float.MinValue, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                if (d[i] == 0)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) near = float.MaxValue;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            // A ray that starts inside the box does not hit it, as in Unity.
            return near >= 0 && near <= far;
        }
    }

    public class Collision
    {
        public Collision(GameObject gameObject) => this.gameObject = gameObject;
        public GameObject gameObject { get; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            foreach (Collider c in Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()))
            {
                if (c.Hit(origin, direction.normalized, out float distance) && distance <= maxDistance)
                {
                    maxDistance = distance;
                    hitInfo.collider = c;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        internal string state;

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;
        public void Play(string stateName) => state = stateName;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;
        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) ? (int)v : 0;
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        internal AudioClip played;

        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            played = clip;
        }

        public void PlayOneShot(AudioClip clip) => played = clip;
    }

    public class ParticleSystem : Component
    {
        bool stopped;

        public bool IsAlive(bool withChildren) => !stopped;
        public void Stop(bool withChildren) => stopped = true;
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public Material[] materials = { new Material() };

        public Material material
        {
            get => materials[0];
            set => materials[0] = value;
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class Sprite : Object { }

    public enum RenderMode { ScreenSpaceOverlay, WorldSpace }

    // Nothing is drawn: a canvas keeps how and in what order Unity would draw its UI.
    public class Canvas : Behaviour
    {
        public RenderMode renderMode = RenderMode.WorldSpace;
        public int sortingOrder;
    }

    // Hands on to System.Text.Json, public fields included.
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;

        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public Material material = new Material();
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();

        public void Select() => EventSystem.current?.SetSelectedGameObject(gameObject);
    }
}

namespace UnityEngine.EventSystems
{
    using UnityEngine.UI;

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;

        public bool sendNavigationEvents = true;
        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;

        void OnEnable() => current = this;

        void Update() => GetComponent<StandaloneInputModule>()?.Process();
    }

    public class StandaloneInputModule : MonoBehaviour
    {
        protected EventSystem eventSystem => GetComponent<EventSystem>();

        // The standard module's pointer handling: there is no pointer here.
        public virtual void Process() { }

        // No object here takes update events.
        protected bool SendUpdateEventToSelectedObject() => false;

        // There is no layout to move the selection through.
        protected bool SendMoveEventToSelectedObject() => false;

        // Submit pressed clicks the selected button.
        protected bool SendSubmitEventToSelectedObject()
        {
            Button button = eventSystem.currentSelectedGameObject?.GetComponent<Button>();
            if (button == null || !Input.GetButtonDown("Submit")) return false;
            button.onClick.Invoke();
            return true;
        }
    }
}

namespace UnityEngine.Playables
{
    public enum PlayState { Paused, Playing }

    // Timelines are not written: playing one only marks the director as playing.
    public class PlayableDirector : Behaviour
    {
        public PlayState state { get; private set; }

        public void Play() => state = PlayState.Playing;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    // Scenes are not written: loading one makes it the active scene, which the host reads, and at the
    // end of the frame the host unloads the old scene.
    public static class SceneManager
    {
        internal static int active;
        internal static bool unloading;

        public static void LoadScene(int sceneBuildIndex)
        {
            active = sceneBuildIndex;
            unloading = true;
        }

        public static Scene GetActiveScene() => new Scene { buildIndex = active };
    }
}
