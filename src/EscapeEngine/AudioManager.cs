/*
 * Loads every AudioClip under Resources/Sound into a name-keyed table and plays clips through
 * SoundHandler components on GameObjects kept across scene loads. One handler is reserved for
 * looping background music. One-shot effects take handlers from a free list, sit in an active list
 * while playing, and go back to the free list when their PlayCompleted event fires. Whenever the
 * music or effects mute flag changes, it is written to the user settings store, and muting stops
 * or pauses what is already playing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EscapeEngine
{
    /// <summary>
    /// Bundle of clip and playback settings passed to SoundHandler.SetParameters; the callers here
    /// fill in clip, loop and volume.
    /// </summary>
    [Serializable]
    public class AudioParameters
    {
        public AudioClip clip = null;
        public float volume = 0.0f;
        public float pitch = 0.0f;
        public bool loop = false;        
    }

    public class AudioManager
    {
        private GameObject _soundObjectsPoolGO;
        /// <summary>
        /// Free handlers; the last entry is handed out first, so the list works as a stack.
        /// </summary>
        private List<SoundHandler> _soundObjectsPool = new List<SoundHandler>();
        /// <summary>
        /// Handlers now playing a one-shot effect; a pooled handler moves here from the free list
        /// and back again when it completes.
        /// </summary>
        private List<SoundHandler> _activeSoundObjectsPool = new List<SoundHandler>();
        /// <summary>
        /// Dedicated music handler; it is not in either pool list and does not subscribe to
        /// PlayCompleted.
        /// </summary>
        private SoundHandler _backgroundSound = null;
        private bool _muteMusic = false;
        private bool _muteSFX = false;

        /// <summary>
        /// Maps clip name to clip and is built once in the constructor; keys are AudioClip.name,
        /// which is the asset name without folder or extension.
        /// </summary>
        private Dictionary<string, AudioClip> _audioClips = null;

        public AudioManager()
        {
			_audioClips = new Dictionary<string, AudioClip>();
			// Loads clips from the Sound subfolder of any Resources folder; a later clip whose
			// name is already in the table is logged and skipped, so the first one loaded wins.
			AudioClip[] clips = Resources.LoadAll<AudioClip>("Sound");
			foreach (AudioClip clip in clips)
			{
				if (_audioClips.ContainsKey(clip.name))
				{
					Debug.LogError("duplicate audio clip name: " + clip.name);
					continue;
				}
				_audioClips.Add(clip.name, clip);
			}
            // The pool root is kept across scene loads so the handlers under it outlive scene
            // changes.
            _soundObjectsPoolGO = new GameObject("SoundObjectsPool");
            GameObject.DontDestroyOnLoad(_soundObjectsPoolGO);
            GameObject backgroundSoundGO = new GameObject("BackgroundSound");
            backgroundSoundGO.transform.parent = _soundObjectsPoolGO.transform;
            _backgroundSound = backgroundSoundGO.AddComponent<SoundHandler>();
            GameObject.DontDestroyOnLoad(backgroundSoundGO);
            // Four effect handlers are created up front; GetFreeSoundHandler adds more when all of
            // them are busy.
            for (int i = 0; i < 4; i++)
            {
                GameObject soundObject = new GameObject("SoundHandler");
                soundObject.transform.parent = _soundObjectsPoolGO.transform;
                SoundHandler soundHandler = soundObject.AddComponent<SoundHandler>();
                soundHandler.PlayCompleted += SoundHandlerPlayCompleted;
                _soundObjectsPool.Add(soundHandler);
                GameObject.DontDestroyOnLoad(soundObject);
            }
        }

        /// <summary>
        /// Runs when a pooled handler finishes playing: the handler leaves the active list and
        /// returns to the free list, so the next PlaySound can reuse it.
        /// </summary>
        void SoundHandlerPlayCompleted(System.Object sender)
        {
            SoundHandler handler = ((SoundHandler)sender);
            _activeSoundObjectsPool.Remove(handler);
            _soundObjectsPool.Add(handler);
        }

        #region Properties
        public bool MuteSFX
        {
            get
            {
                return this._muteSFX;
            }
            set
            {
                // Only a real change does anything: the stored UserPrefs are read, updated and
                // written back, and when muting, every effect now playing is stopped.
                if (this._muteSFX != value)
                {
                    this._muteSFX = value;
                    UserPrefs userSettings = SettingsSystem.UserSettings.Get<UserPrefs>();

                    userSettings.MuteSFX = value;
                    SettingsSystem.UserSettings.Set<UserPrefs>(userSettings);

                    if (this._muteSFX == true)
                    {
                        // Loops over a copy, so the loop is not disturbed if stopping a handler
                        // removes it from the active list through SoundHandlerPlayCompleted.
                        foreach (SoundHandler handler in this._activeSoundObjectsPool.ToArray())
                        {
                            handler.Stop();
                        }
                    }
                }
            }
        }

        public bool MuteMusic
        {
            get
            {
                return this._muteMusic;
            }
            set
            {
                // Same pattern as MuteSFX: only a change is saved to UserPrefs and then applied to
                // the music handler.
                if (this._muteMusic != value)
                {
                    this._muteMusic = value;
                    UserPrefs userSettings = SettingsSystem.UserSettings.Get<UserPrefs>();

                    userSettings.MuteMusic = value;
                    SettingsSystem.UserSettings.Set<UserPrefs>(userSettings);

                    // Music is paused, not stopped, so unmuting resumes it from the same point.
                    if (this._muteMusic == true)
                    {
                        this._backgroundSound.Pause();
                    }
                    else
                    {
                        this._backgroundSound.Resume();
                    }
                }                
            }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Plays a sound effect once.
        /// </summary>
        /// <param name="soundName">Sound name from Resources/Sound folder.</param>
        public void PlaySound(string soundName)
        {
            // Effects requested while muted are dropped, not queued; unknown names also return
            // without a sound.
            if (MuteSFX)
                return;

            AudioClip clip = FindAudioClip(soundName);
            if (clip == null)
                return;

            //find free object in pool, and play it
            SoundHandler newSoundHandler = GetFreeSoundHandler();

            AudioParameters audioParams = new AudioParameters();
            audioParams.clip = clip;
            audioParams.loop = false;
            audioParams.volume = 1.0f;

            newSoundHandler.SetParameters(audioParams);
            newSoundHandler.Play();
        }

        /// <summary>
        /// Gives the music handler a new looping clip at full volume; playback starts only when
        /// play is true and music is not muted, otherwise the clip is set but not started.
        /// </summary>
        public void SetBackgroundSound(string soundName, bool play)
        {
            AudioClip clip = FindAudioClip(soundName);
            if (clip == null)
                return;

            var sound = _backgroundSound;

            AudioParameters audioParams = new AudioParameters();
            audioParams.clip = clip;
            audioParams.loop = true;
            audioParams.volume = 1.0f;
            
            sound.SetParameters(audioParams);
            if (play && !MuteMusic)
            {
                sound.Play();
            }
        }
        #endregion Methods

        #region Helper Methods
        /// <summary>
        /// Pops the last free handler into the active list. When none is free, it builds a new
        /// handler under the pool root, wires up its completion event and marks it active, so the
        /// pool grows instead of failing. Example: with four effects playing, a fifth call creates
        /// a fifth handler, which joins the free list once it completes.
        /// </summary>
        private SoundHandler GetFreeSoundHandler()
        {
            SoundHandler returnValue = null;

            if (_soundObjectsPool.Count > 0)
            {
                returnValue = _soundObjectsPool[_soundObjectsPool.Count - 1];
                _soundObjectsPool.RemoveAt(_soundObjectsPool.Count - 1);
                _activeSoundObjectsPool.Add(returnValue);
                return returnValue;
            }
            else
            {
                GameObject soundObject = new GameObject("SoundHandler");
                soundObject.transform.parent = _soundObjectsPoolGO.transform;
                returnValue = soundObject.AddComponent<SoundHandler>();
                returnValue.PlayCompleted += SoundHandlerPlayCompleted;
                _activeSoundObjectsPool.Add(returnValue);
                GameObject.DontDestroyOnLoad(soundObject);
            }
			
			return returnValue;
        }

        /// <summary>
        /// Returns null for a name not in the table; callers treat that as nothing to play.
        /// </summary>
        private AudioClip FindAudioClip(string soundName)
        {
            if (_audioClips.ContainsKey(soundName))
            {
                return _audioClips[soundName];
            }
            return null;
        }
        #endregion Helper Methods
    }
}
