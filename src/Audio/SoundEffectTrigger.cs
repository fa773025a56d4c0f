/*
 * Forwards a named sound effect to AudioManager, fetching and caching the manager on the first
 * call rather than when the component loads.
 */
using UnityEngine;

using RensaNix.SyreTia.GameFramework.Base;

namespace RensaNix.SyreTia.Audio
{
    public class SoundEffectTrigger : MonoBehaviour
    {
        private AudioManager _audioManager;

        public void PlaySoundEffect(string audioFullName)
        {
            if (_audioManager == null)
            {
                _audioManager = GameManagerEntry.GetManager<AudioManager>();
            }

            _audioManager.PlaySoundEffect(audioFullName);
        }
    }
}
