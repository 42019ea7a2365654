// Stand-in for the Unity engine's rendering, UI, audio, animation and particle components
// (UnityEngine, UnityEngine.UI). Nothing is drawn or heard: each keeps the state that scripts set.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>A blank placeholder image of a given size in world units.</summary>
    public sealed class Sprite : Object
    {
        public Vector2 size;
        public Sprite(string name, float width, float height) { this.name = name; size = new Vector2(width, height); }
    }

    public sealed class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;

        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.localScale;
                Vector2 size = sprite == null ? Vector2.zero : sprite.size;
                // The box is centred on the position and sized from the sprite and scale alone,
                // ignoring rotation and the sprite's pivot, which Unity's world bounds take into
                // account.
                return new Bounds { center = transform.position, size = new Vector3(size.x * System.Math.Abs(s.x), size.y * System.Math.Abs(s.y), 0) };
            }
        }
    }

    public sealed class Canvas : Behaviour { }

    public sealed class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public sealed class AudioSource : Behaviour
    {
        float startedAt;
        bool playing;
        public AudioClip clip;
        public bool mute, loop;
        public float pitch = 1f;

        /// <summary>
        /// The clip ends after clip.length seconds whatever the pitch, whereas Unity plays it
        /// faster or slower as pitch changes.
        /// </summary>
        public bool isPlaying { get { return playing && clip != null && (loop || Time.time < startedAt + clip.length); } }
        public void Play() { playing = true; startedAt = Time.time; }
        public void Stop() { playing = false; }
    }

    /// <summary>Records the state played; a state can end with an event sent by name, as a clip event.</summary>
    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, KeyValuePair<float, string>> clipEvents = new Dictionary<string, KeyValuePair<float, string>>();
        int plays;
        public string state;

        public void AddClipEvent(string stateName, float length, string function)
        {
            clipEvents[stateName] = new KeyValuePair<float, string>(length, function);
        }

        public void Play(string stateName)
        {
            state = stateName;
            int play = ++plays;
            if (clipEvents.TryGetValue(stateName, out KeyValuePair<float, string> e))
                Host.Schedule(this, e.Key, () => { if (play == plays && gameObject.activeInHierarchy) gameObject.SendMessage(e.Value); });
        }
    }

    public enum ParticleSystemGradientMode { Color, TwoColors, RandomColor }

    public sealed class ParticleSystem : Component
    {
        public struct MinMaxGradient
        {
            public Color colorMin, colorMax;
            public ParticleSystemGradientMode mode;
            public MinMaxGradient(Color min, Color max) { colorMin = min; colorMax = max; mode = ParticleSystemGradientMode.TwoColors; }
        }

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public MinMaxGradient startColor { get { return system.startColor; } set { system.startColor = value; } }
        }

        MinMaxGradient startColor;
        float startedAt;
        bool playing;
        /// <summary>Seconds that one play lasts, Unity's default.</summary>
        public float duration = 5f;
        /// <summary>
        /// Counts only duration: it neither loops nor waits for live particles, whereas a default
        /// Unity system loops and reports playing while particles remain.
        /// </summary>
        public bool isPlaying { get { return playing && Time.time < startedAt + duration; } }
        public MainModule main { get { return new MainModule(this); } }
        public void Play() { playing = true; startedAt = Time.time; }
        public void Stop() { playing = false; }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public sealed class Text : Graphic
    {
        public string text = "";
    }

    public sealed class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public sealed class Button : Behaviour
    {
        public sealed class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public sealed class Scrollbar : Behaviour
    {
        public float value, size;
    }

    public sealed class CanvasScaler : Behaviour
    {
        public float matchWidthOrHeight;
    }
}
