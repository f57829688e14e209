// Stand-in for Unity's audio, legacy animation and particles, with no sound or motion: an AudioSource "plays"
// for its clip's length of game time (forever when looping), an Animation keeps named states that play for their
// clip's length, emitters and particle systems only keep their settings.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{

    /// <summary>A silent clip; its length (seconds) is 0 unless whoever makes it sets one.</summary>
    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f, minDistance = 1f;
        public bool loop;
        bool playing;
        float startedAt;

        static float Now { get { return Time.realtimeSinceStartup; } }

        public bool isPlaying
        {
            get { return playing && clip != null && (loop || Now - startedAt < clip.length) && gameObject.activeInHierarchy; }
        }
        public void Play() { playing = true; startedAt = Now; }
        public void Stop() { playing = false; }

        /// <summary>As Unity: a "One shot audio" object with a playing source, destroyed after the clip's length.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
        {
            if (clip == null) return;
            GameObject go = new GameObject("One shot audio");
            go.transform.position = position;
            AudioSource s = go.AddComponent<AudioSource>();
            s.clip = clip;
            s.volume = volume;
            s.Play();
            Destroy(go, clip.length);
        }
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum AnimationBlendMode { Additive = 1 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public class AnimationClip : Object
    {
        public float length { get; set; }
        public WrapMode wrapMode;
    }

    /// <summary>A named state; it plays for its clip's length (divided by its speed) of game time unless looping.</summary>
    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public bool enabled;
        public float speed = 1f, weight;
        public int layer;
        public WrapMode wrapMode;
        public AnimationBlendMode blendMode;
        internal Animation owner;
        float timeSet, setAt;

        public float length { get { return clip != null ? clip.length : 0f; } }
        public float time
        {
            get { return enabled ? timeSet + (Time.time - setAt) * speed : timeSet; }
            set { timeSet = value; setAt = Time.time; }
        }
        public float normalizedTime
        {
            get { return length > 0 ? time / length : 0f; }
            set { time = value * length; }
        }
        internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
        internal bool Playing
        {
            get
            {
                if (!enabled) return false;
                WrapMode m = wrapMode != WrapMode.Default ? wrapMode : owner != null ? owner.wrapMode : WrapMode.Default;
                if (m == WrapMode.Loop || m == WrapMode.PingPong || m == WrapMode.ClampForever) return true;
                float t = time;
                return speed >= 0 ? t < length : t > 0;
            }
        }
    }

    public class Animation : Behaviour, IEnumerable
    {
        public WrapMode wrapMode;
        List<AnimationState> stateList = new List<AnimationState>();
        // Instantiate copies the list but not the states in it: a clone takes its own copies at first use.
        List<AnimationState> states
        {
            get
            {
                if (stateList.Count > 0 && !ReferenceEquals(stateList[0].owner, this))
                {
                    List<AnimationState> copy = new List<AnimationState>();
                    foreach (AnimationState s in stateList) { AnimationState c = s.Copy(); c.owner = this; copy.Add(c); }
                    stateList = copy;
                }
                return stateList;
            }
        }

        /// <summary>The state of that name; one without a clip is made for a name not known yet.</summary>
        public AnimationState this[string name]
        {
            get
            {
                foreach (AnimationState s in states) if (s.name == name) return s;
                AnimationState n = new AnimationState { name = name, owner = this };
                states.Add(n);
                return n;
            }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            AnimationState s = this[newName];
            s.clip = clip;
            s.wrapMode = clip != null ? clip.wrapMode : WrapMode.Default;
        }

        public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
        {
            AnimationState st = this[animation];
            foreach (AnimationState s in states)
                if (s != st && (mode == PlayMode.StopAll || s.layer == st.layer)) s.enabled = false;
            Start(st, 1f);
            return true;
        }
        public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer) { Play(animation, mode); }
        static void Start(AnimationState s, float weight)
        {
            s.time = s.speed < 0 ? s.length : 0f;
            s.enabled = true;
            s.weight = weight;
        }

        public void Stop() { foreach (AnimationState s in states) Stop(s); }
        static void Stop(AnimationState s) { s.enabled = false; s.time = 0f; }
        public bool isPlaying { get { foreach (AnimationState s in states) if (s.Playing) return true; return false; } }
        public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }
    }

    /// <summary>The legacy particle emitter: settings only, no particles.</summary>
    public class ParticleEmitter : Component
    {
        public bool emit = true;
        public float minEnergy = 3f, maxEnergy = 3f;
    }

    /// <summary>Shuriken particle system: settings and play state only.</summary>
    public class ParticleSystem : Component
    {
        public float emissionRate = 10f;
        public void Play(bool withChildren = true) { }
    }
}
