// Stand-in for the Unity engine (UnityEngine): plain built-in components and assets (audio, animation, particles, rendering, physics, UI).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1;
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        public AudioClip lastClip;
        public int playCount;
        /// <summary>
        /// No sound plays; the clip and a count are recorded, and volumeScale is ignored.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) { lastClip = clip; playCount++; }
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char c in name) h = (h ^ c) * 16777619;
            return (int)h;
        }
        public void SetBool(int id, bool value) => bools[id] = value;
        public bool GetBool(int id) => bools.TryGetValue(id, out var v) && v;
        public bool GetBool(string name) => GetBool(StringToHash(name));
    }

    public class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 velocity;
            public float remainingLifetime;
        }

        public int maxParticles = 1000;
        readonly List<Particle> particles = new List<Particle>();

        /// <summary>
        /// Emitted particles never move or age; they stay until SetParticles replaces them, unlike
        /// Unity, which simulates and expires them.
        /// </summary>
        public void Emit(int count)
        {
            for (int i = 0; i < count && particles.Count < maxParticles; i++)
                particles.Add(new Particle
                {
                    velocity = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)),
                    remainingLifetime = 1,
                });
        }
        public int GetParticles(Particle[] buffer)
        {
            int n = Math.Min(buffer.Length, particles.Count);
            particles.CopyTo(0, buffer, 0, n);
            return n;
        }
        public void SetParticles(Particle[] buffer, int size)
        {
            particles.Clear();
            for (int i = 0; i < size && i < buffer.Length; i++) particles.Add(buffer[i]);
        }
    }

    public class Material : Object
    {
        public int renderQueue = 2000;
        public Material() { _name = "Material"; }
        public Material(Material source)
        {
            if (source is null) return;
            _name = source._name;
            renderQueue = source.renderQueue;
        }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        Material instance;
        public Material material
        {
            get
            {
                // The copy keeps the shared material's name, where Unity adds " (Instance)" to it.
                if (instance == null && sharedMaterial != null) sharedMaterial = instance = new Material(sharedMaterial);
                return instance;
            }
            set { instance = sharedMaterial = value; }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 force;
        /// <summary>
        /// Forces only add up in this field; nothing moves the body.
        /// </summary>
        public void AddForce(Vector3 f) => force += f;
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public Vector2 velocity;
        public float angularVelocity;
    }

    public static class Physics2D
    {
        public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class Camera : Behaviour { }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
    }
}

namespace UnityEngine.SceneManagement
{
}
