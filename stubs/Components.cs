// Stand-in for UnityEngine's plain data components and assets (Animator, Animation, AudioSource, Camera, ...). Written for this project; not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Parameters are stored and readable; no state machine runs.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly HashSet<string> triggers = new HashSet<string>();
        T Get<T>(string name) => parameters.TryGetValue(name, out var v) && v is T t ? t : default;
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) => Get<float>(name);
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) => Get<bool>(name);
        public void SetTrigger(string name) { triggers.Add(name); }
        public bool IsTriggerSet(string name) => triggers.Contains(name);
    }

    public class AnimationClip : Object { }

    public class AnimationState
    {
        public string name;
        public float speed = 1;
    }

    // Legacy animation: a played clip goes on until another one is played.
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        readonly Queue<string> queued = new Queue<string>();
        [NonSerialized] string playing;

        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out var s)) states[name] = s = new AnimationState { name = name };
                return s;
            }
        }

        /// <summary>
        /// Play always returns true, even with no clip of that name; Unity returns false when the
        /// animation cannot be played.
        /// </summary>
        public bool Play(string name)
        {
            queued.Clear();
            playing = name;
            return true;
        }

        /// <summary>
        /// The fade length is ignored and the switch is immediate; Unity blends the clips over
        /// fadeLength seconds.
        /// </summary>
        public void CrossFade(string name, float fadeLength = 0.3f) { Play(name); }

        public AnimationState CrossFadeQueued(string name, float fadeLength = 0.3f)
        {
            if (playing == null) Play(name);
            else queued.Enqueue(name);
            return this[name];
        }

        public bool IsPlaying(string name) => name != null && playing == name;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        [field: NonSerialized] public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true once set, since nothing here ends playback; in Unity it turns false
        /// when the clip finishes.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void PlayOneShot(AudioClip clip) { isPlaying = true; }
    }

    public class AudioListener : Behaviour { }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;

        public static Camera main
        {
            get
            {
                foreach (var c in FindObjectsOfType<Camera>())
                    if (c.enabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }
    }

    public class Renderer : Component
    {
        public Bounds bounds;
        [NonSerialized] Material own;
        public Material material
        {
            get => own ?? (own = new Material());
            set => own = value;
        }
    }

    public class MeshRenderer : Renderer { }

    public class Material : Object
    {
        public Color color = Color.white;
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0;
    }

    public static class RenderSettings
    {
        public static Material skybox = new Material();
        public static float ambientIntensity = 1;
    }

    public class Sprite : Object { }
}
