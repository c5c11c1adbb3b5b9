// Stand-in for the Unity engine (part of stubs/UnityEngine): components that only hold state for the
// renderer, audio and physics (remembered so a run can show them), assets, attributes and pointer events.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Components here mostly keep the values scripts set, plus counters and last-call records such
    /// as OneShots, LastTrigger and Renders that a run can read back. Rigidbody,
    /// CharacterController and ParticleSystem act on Transform or Time.
    /// </summary>
    public class HideInInspector : Attribute { }
    public class SerializeField : Attribute { }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        // Reads the size from a PNG's header; null when the bytes are no PNG.
        internal static Texture2D FromPng(byte[] b)
        {
            if (b.Length < 24 || b[1] != 'P' || b[2] != 'N' || b[3] != 'G') return null;
            return new Texture2D(b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19], b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23]);
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        // As in Unity, Create takes the pivot normalized to the rect, and the sprite reports it in pixels.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect, pivot = pivot * rect.size }; }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Only the name is kept here, while Unity's clip also records its length, channels and
        /// frequency.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) { return new AudioClip { name = name }; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool isPlaying { get; private set; }
        public int OneShots { get; private set; }
        public string LastOneShot { get; private set; }
        /// <summary>
        /// Here isPlaying stays true from then on, whereas in Unity it turns false once the clip
        /// has finished.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void PlayOneShot(AudioClip clip) { OneShots++; LastOneShot = clip ? clip.name : null; }
    }

    public class AudioListener : Behaviour { }

    public class Animator : Behaviour
    {
        public bool applyRootMotion;
        public readonly List<string> Triggers = new List<string>();
        public readonly Dictionary<string, float> Floats = new Dictionary<string, float>();
        public string LastTrigger { get { return Triggers.LastOrDefault(); } }
        public string CurrentState { get; private set; }
        public void SetTrigger(string name) { Triggers.Add(name); }
        public void SetFloat(string name, float value) { Floats[name] = value; }
        public float GetFloat(string name) { return Floats.TryGetValue(name, out float v) ? v : 0; }
        public void Play(string stateName) { CurrentState = stateName; }
    }

    public class Camera : Behaviour
    {
        public static Camera main { get { return GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>(); } }
    }

    public class ReflectionProbe : Behaviour
    {
        public int Renders { get; private set; }
        public int RenderProbe() { return ++Renders; }
    }

    public class ParticleSystem : Component
    {
        public float startSize = 1, gravityModifier, duration = 5;
        public Color startColor = Color.white;
        float aliveUntil;
        internal override void OnActivated() { aliveUntil = Time.time + duration; }
        public void Emit(int count) { aliveUntil = Time.time + duration; }
        // Alive until its duration has run out since it was enabled or last emitted.
        public bool IsAlive(bool withChildren = true)
        {
            if (gameObject.activeInHierarchy && Time.time < aliveUntil) return true;
            return withChildren && gameObject.GetComponentsInChildren<ParticleSystem>().Any(p => p != this && p.IsAlive(false));
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true, isKinematic;
        // A force in the body's own axes, applied over one physics step of 0.02 s (ForceMode.Force, mass 1).
        public void AddRelativeForce(Vector3 force) { velocity += transform.TransformDirection(force) * 0.02f; }
        internal void Advance(float dt)
        {
            if (isKinematic) return;
            if (useGravity) velocity += new Vector3(0, -9.81f, 0) * dt;
            transform.position += velocity * dt;
        }
    }

    public class Collider : Component { }

    public class BoxCollider : Collider { }

    public class CharacterController : Collider
    {
        // Moves the transform; the stand-in detects no collisions.
        public void Move(Vector3 motion) { transform.position += motion; }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        float fill = 1;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.black;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}
