// Stand-in for the Unity engine: animation, sound, camera, rendering and particle components that
// keep the state the scripts set and read, with no output.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the parameters the scripts set.
    /// </summary>
    public class Animator : Behaviour
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) ? (float)v : 0;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;

        internal override void Cloned()
        {
            parameters = new Dictionary<string, object>(parameters);
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    /// <summary>
    /// Plays one clip at a time, silently; it counts as playing until the clip's length has passed.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        AudioClip playing;
        float endTime;

        public bool isPlaying => playing != null && Time.time < endTime;

        /// <summary>
        /// Host side: the clip it is playing, or null.
        /// </summary>
        public AudioClip nowPlaying => isPlaying ? playing : null;

        public void Play() => PlayOneShot(clip);

        public void PlayOneShot(AudioClip shot)
        {
            playing = shot;
            endTime = Time.time + shot.length;
        }
    }

    /// <summary>
    /// An orthographic view centred on the camera, on a 1280 x 720 screen showing 2 * orthographicSize
    /// units of height.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => Engine.scene.Where(o => o.activeSelf && o.tag == "MainCamera")
            .SelectMany(o => o.components.OfType<Camera>()).FirstOrDefault(c => c.enabled);

        float PixelsPerUnit => 720 / (2 * orthographicSize);

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 d = p - transform.position;
            return new Vector3(640 + d.x * PixelsPerUnit, 360 + d.y * PixelsPerUnit, d.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return transform.position + new Vector3((p.x - 640) / PixelsPerUnit, (p.y - 360) / PixelsPerUnit, p.z);
        }
    }

    public class Material : Object
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material()
        {
        }

        public Material(Material source)
        {
            floats = new Dictionary<string, float>(source.floats);
        }

        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.GetValueOrDefault(name);
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        Material instance;

        /// <summary>
        /// The first read gives this renderer its own copy of sharedMaterial.
        /// </summary>
        public Material material
        {
            get => instance ??= new Material(sharedMaterial);
            set => instance = value;
        }

        internal override void Cloned()
        {
            if (instance != null)
                instance = new Material(instance);
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class ParticleSystem : Component
    {
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }
}
