// Stand-in for the Unity engine's animation, audio, particle and text assets: state only, no sound device,
// no renderer. AudioSource.Play logs what it would play.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public sealed class AnimationState
    {
        public string name { get; internal set; }
        public AnimationClip clip { get; internal set; }
        public bool enabled { get; set; }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        private List<AnimationState> _states = new List<AnimationState>();

        public AnimationClip clip { get; set; }

        public bool isPlaying
        {
            get { return _states.Exists(s => s.enabled); }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            _states.RemoveAll(s => s.name == newName);
            _states.Add(new AnimationState { name = newName, clip = clip });
        }

        public bool Play(string animation)
        {
            AnimationState state = _states.Find(s => s.name == animation);
            if (state == null)
            {
                return false;
            }
            _states.ForEach(s => s.enabled = false);
            // The state stays enabled for good in this stub, so isPlaying never turns false, while
            // Unity stops a non-looping clip when it ends.
            state.enabled = true;
            return true;
        }

        public IEnumerator GetEnumerator()
        {
            return _states.GetEnumerator();
        }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true until Stop or Pause, while Unity clears it once a non-looping
            // clip finishes.
            isPlaying = true;
            Debug.Log("AudioSource: play " + (clip == null ? "<no clip>" : clip.name));
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void Pause()
        {
            isPlaying = false;
        }
    }

    [RequireComponent(typeof(Renderer))]
    public sealed class ParticleSystem : Component
    {
        public bool playOnAwake { get; set; } = true;
        public bool enableEmission { get; set; } = true;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void Stop(bool withChildren)
        {
            // withChildren is ignored here, while Unity with true also stops child particle
            // systems.
            Stop();
        }

        public void Clear()
        {
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }
}
