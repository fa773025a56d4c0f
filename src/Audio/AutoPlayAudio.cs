/*
 * Plays a sound effect through the shared AudioManager a set Delay after the object is enabled.
 * OnEnable fetches the manager once and starts a timer. OnDisable disposes the timer, so disabling
 * before the delay ends cancels playback, and each re-enable restarts the wait.
 */
using UnityEngine;
using System;
using RensaNix.SyreTia.GameFramework.Base;
using UniRx;

namespace RensaNix.SyreTia.Audio
{
    [RequireComponent(typeof(AudioSource))]
    public class AutoPlayAudio : MonoBehaviour
    {
        public string AudioFullName;
        public float Delay;

        private AudioManager _audioManager;
        private IDisposable _disposable;

        private void OnValidate()
        {
        }

        private void OnEnable()
        {
            if (_audioManager == null)
            {
                _audioManager = GameManagerEntry.GetManager<AudioManager>();
            }

            _disposable = Observable.Timer(TimeSpan.FromSeconds(Delay))
                .Subscribe(_ => { PlayEffectAudio(); });
        }

        private void OnDisable()
        {
            if (_disposable != null)
            {
                _disposable.Dispose();
                _disposable = null;
            }
        }

        private void PlayEffectAudio()
        {
            _audioManager.PlaySoundEffect(AudioFullName);
        }
    }
}
