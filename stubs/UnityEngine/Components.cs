// A plain stand-in for the Unity components that the scripts look up: no rendering, no sound, only
// the state that the scripts read and write.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        [NonSerialized]
        bool ownMaterial;

        // Like Unity, the first read gives this renderer a copy of its own.
        public Material material
        {
            get
            {
                if (!ownMaterial && sharedMaterial != null)
                {
                    // The copy keeps the source's name, where Unity adds (Instance) to it.
                    sharedMaterial = new Material(sharedMaterial);
                    ownMaterial = true;
                }
                return sharedMaterial;
            }
            set
            {
                sharedMaterial = value;
                ownMaterial = false;
            }
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Unlike Unity, whose Camera.main skips disabled cameras, this stub returns the first
        /// tagged camera on an active object even when it is disabled.
        /// </summary>
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            GameObject player = new GameObject("One shot audio");
            player.transform.position = position;
            player.AddComponent<AudioSource>().clip = clip;
            Destroy(player, clip.length);
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }
}
