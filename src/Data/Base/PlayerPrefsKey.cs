/*
 * String constants naming preference entries: user name, master volume, an init flag, learn tips,
 * game speed and language selection hiding.
 */
using UnityEngine;

namespace RensaNix.SyreTia.Data.Base {
    public class PlayerPrefsKey {
        public const string UserName = "UserName";   
        /// <summary>
        /// The stored key text differs from the constant's name.
        /// </summary>
        public const string MasterVolume = "GameMasterVolume";  
        public const string InitGame = "InitGame";
        public const string ShowLearnTips = "ShowLearnTips";
        public const string GameSpeed = "GameSpeed";
        public const string SelectLanguageHide = "SelectLanguageHide";
	}
}
