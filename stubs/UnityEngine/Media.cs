// A stand-in for the Unity engine: sound, particles and animation. Nothing sounds or moves on a
// screen; each keeps its state where the host and the tests can read it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int frequency { get; private set; }
        public float length { get { return (float)samples / frequency; } }

        /// <summary>Makes a silent clip of the given length.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        AudioClip clipValue;
        /// <summary>A new clip stops the source, as in Unity.</summary>
        public AudioClip clip { get { return clipValue; } set { if (value != clipValue) isPlaying = false; clipValue = value; } }
        public bool loop;
        public float pitch = 1;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = clip != null; }
        public void PlayScheduled(double time) { Play(); }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { }
    }

    public static class AudioSettings
    {
        public static double dspTime { get { return Time.realtimeSinceStartup; } }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class ParticleSystem : Component
    {
        bool emissionEnabled = true;
        public bool isPlaying { get; private set; }
        public float startSpeed;
        public float startLifetime;
        public Color startColor;

        public void Play() { isPlaying = true; }

        public EmissionModule emission { get { return new EmissionModule(this); } }

        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }
            public bool enabled { get { return system.emissionEnabled; } set { system.emissionEnabled = value; } }
        }
    }

    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    /// <summary>Keeps its parameters and state; the animation events that a scene attaches run when
    /// their clip ends, ClipFrames frames of real time after it starts.</summary>
    public class Animator : Behaviour
    {
        public const int ClipFrames = 5;

        internal class Event { public string key, method; }
        internal List<Event> events = new List<Event>();
        List<(string method, int framesLeft)> pending = new List<(string, int)>();
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();

        public AnimatorUpdateMode updateMode;
        public bool applyRootMotion;
        public string state { get; private set; }

        /// <summary>A value the parameter already has starts nothing.</summary>
        public void SetInteger(string name, int value)
        {
            if (GetInteger(name) == value) return;
            integers[name] = value;
            Begin(name + "=" + value);
        }
        public int GetInteger(string name) { return integers.TryGetValue(name, out int v) ? v : 0; }
        public void Play(string stateName) { state = stateName; Begin(stateName); }

        void Begin(string key)
        {
            foreach (Event e in events)
                if (e.key == key) pending.Add((e.method, ClipFrames));
        }

        /// <summary>An animator whose object is inactive drops its clips and parameters, as in Unity.</summary>
        internal void Tick()
        {
            if (!isActiveAndEnabled) { pending.Clear(); integers.Clear(); return; }
            var due = new List<string>();
            for (int i = pending.Count - 1; i >= 0; i--)
            {
                pending[i] = (pending[i].method, pending[i].framesLeft - 1);
                if (pending[i].framesLeft <= 0) { due.Insert(0, pending[i].method); pending.RemoveAt(i); }
            }
            foreach (string method in due) StandIn.SendMessage(gameObject, method);
        }
    }
}
