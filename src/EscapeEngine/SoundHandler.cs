/*
 * Plays one clip on an AudioSource that this component adds to its own object in Awake;
 * SetParameters must then supply clip, volume and loop before Play. Play and Pause fade the volume
 * with Go tweens over fadeTime, and a fade-out pauses the source only if nothing resumed it
 * meanwhile. For non-looping clips Update counts play time and, like Stop, raises PlayCompleted
 * with this handler once the clip length is reached; the object's name shows the current state.
 */
using UnityEngine;
using System;

namespace EscapeEngine
{
    public class SoundHandler : MonoBehaviour
    {
        const float fadeTime = 2f;

        public event Action<object> PlayCompleted;
        AudioSource audio;
        float clipLength;
        float clipVolume;
        float timeCounter;
        bool isAudioPlaying;
        string _name;
        GoTween audioTween;


        void Awake()
        {
            audio = gameObject.AddComponent<AudioSource>();
            _name = name;
        }

        public void SetParameters(AudioParameters parameters)
        {
            audio.clip = parameters.clip;
            clipLength = parameters.clip.length;
            audio.volume = parameters.volume;
            clipVolume = parameters.volume;
            audio.loop = parameters.loop;
        }

        void Update()
        {
            if (isAudioPlaying && !audio.loop)
            {
                // Time is counted only while playing, so paused time does not count toward the
                // clip length.
                timeCounter += Time.deltaTime;
                if (timeCounter >= clipLength) DestroySelf();
            }
        }

        public void Play()
        {
            // Unity's overloaded bool check returns early once the source or this component has
            // been destroyed.
            if (!audio || !this) return;
            isAudioPlaying = true;
            audio.Play();
            // Cancels any running fade-out so its completion cannot pause the source after this
            // Play.
            Go.removeTween(audioTween);

            // Fades in only when the volume is below the set level, as after a Pause fade-out.
            if (audio.volume < clipVolume) FadeIn();

            gameObject.name = "[Play] " + _name;

        }

        public void Pause()
        {
            if (!audio || !this) return;
            isAudioPlaying = false;

            Go.removeTween(audioTween);
            FadeOut();

            gameObject.name = "[Pause] " + _name;
        }

        public void Stop()
        {
            if (!audio || !this) return;

            Go.removeTween(audioTween);
            audio.Stop();
            DestroySelf();
        }

        public void Resume()
        {
            Play();
        }

        void DestroySelf()
        {
            // Resets the counter and name and raises PlayCompleted; the GameObject itself is not
            // destroyed here.
            isAudioPlaying = false;
            timeCounter = 0;
            gameObject.name = _name;
            OnPlayCompleted();
        }

        void FadeIn()
        {
            if (!Go.instance) return;

            var floatProperty = new FloatTweenProperty("volume", clipVolume);

            var config = new GoTweenConfig();
            config.setIterations(1);
            config.addTweenProperty(floatProperty);

            audioTween = new GoTween(audio, fadeTime, config);
            Go.addTween(audioTween);
        }

        void FadeOut()
        {
            if (!Go.instance) return;

            var floatProperty = new FloatTweenProperty("volume", 0);

            var config = new GoTweenConfig();
            config.setIterations(1);
            config.addTweenProperty(floatProperty);

            config.onComplete(originalTween =>
            {
                CheckEndFadeOut();
            });

            audioTween = new GoTween(audio, fadeTime, config);
            Go.addTween(audioTween);
        }

        void CheckEndFadeOut()
        {
            if (!isAudioPlaying) audio.Pause();
        }

        void OnPlayCompleted()
        {
            if (PlayCompleted != null) PlayCompleted(this);
        }

        void OnDestroy()
        {
            // Stops tweens still driving this source's volume.
            Go.killAllTweensWithTarget(audio);
        }

    }



}
