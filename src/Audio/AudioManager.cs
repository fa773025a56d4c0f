using UnityEngine;
using RensaNix.SyreTia.Data.Base;
using RensaNix.SyreTia.GameFramework.Base;

namespace RensaNix.SyreTia.Audio
{
    /// <summary>
    /// 音频管理器. Keeps the three volumes (0 to 1, saved in PlayerPrefs and read back by every
    /// scene's manager) and the effects mute, and decides whether and how loud an effect plays.
    /// </summary>
    public class AudioManager : GameManagerComponent
    {
        // 主音量的键在PlayerPrefsKey里，音乐和音效的键与它同样命名
        public const string MusicVolumeKey = "GameMusicVolume";
        public const string EffectsVolumeKey = "GameEffectsVolume";

        private float _masterVolume = 1f;
        private float _musicVolume = 1f;
        private float _effectsVolume = 1f;

        /// <summary>
        /// Not saved: the run mutes effects while it prepares and turns them on again itself.
        /// </summary>
        private bool _effectsMuted;

        protected override void Awake()
        {
            base.Awake();
            // A volume never set before is full.
            _masterVolume = PlayerPrefs.GetFloat(PlayerPrefsKey.MasterVolume, 1f);
            _musicVolume = PlayerPrefs.GetFloat(MusicVolumeKey, 1f);
            _effectsVolume = PlayerPrefs.GetFloat(EffectsVolumeKey, 1f);
        }

        #region 音量

        public float MasterVolume
        {
            get { return _masterVolume; }
            set { _masterVolume = SaveVolume(PlayerPrefsKey.MasterVolume, value); }
        }

        public float MusicVolume
        {
            get { return _musicVolume; }
            set { _musicVolume = SaveVolume(MusicVolumeKey, value); }
        }

        public float EffectsVolume
        {
            get { return _effectsVolume; }
            set { _effectsVolume = SaveVolume(EffectsVolumeKey, value); }
        }

        /// <summary>
        /// Clamped to 0..1 and saved at once, so the other scene's manager starts with it.
        /// </summary>
        private static float SaveVolume(string key, float value)
        {
            float volume = Mathf.Clamp01(value);
            PlayerPrefs.SetFloat(key, volume);
            PlayerPrefs.Save();
            return volume;
        }

        #endregion

        #region 音效

        public void MuteEffects(bool mute)
        {
            _effectsMuted = mute;
        }

        /// <summary>
        /// Plays the named effect at master times effects volume; nothing plays while effects are
        /// muted or that volume is 0. The sound itself is the engine's to output.
        /// </summary>
        public void PlaySoundEffect(string audioFullName)
        {
            if (_effectsMuted || string.IsNullOrEmpty(audioFullName))
            {
                return;
            }
            float volume = _masterVolume * _effectsVolume;
            if (volume <= 0f)
            {
                return;
            }
            Debug.Log($"#Audio# {audioFullName} volume: {volume}");
        }

        #endregion
    }
}
