// Stand-in for I2 Localization's LocalizationManager, written from the game's use: the language sources, the
// current language (by name or code, remembered in PlayerPrefs "I2 Language" as I2 does), the translation of
// a term, and re-localizing every Localize component when the language changes.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        private const string LanguagePref = "I2 Language";

        private static List<LanguageSourceData> _sources;
        private static string _currentLanguage = "";
        private static string _currentLanguageCode = "";
        // The engine run the state belongs to (its data folder, and frames that only go up): a new run
        // (Stubs.Engine.Reset) starts afresh, as a new play of the game does.
        private static string _runDataPath;
        private static int _lastFrame;

        internal static readonly List<Localize> Localizers = new List<Localize>();

        /// <summary>The sources: [0] is the game's built-in source (I2Languages), filled when first used.</summary>
        public static List<LanguageSourceData> Sources
        {
            get
            {
                InitializeIfNeeded();
                return _sources;
            }
        }

        public static string CurrentLanguage
        {
            get
            {
                InitializeIfNeeded();
                return _currentLanguage;
            }
            set
            {
                InitializeIfNeeded();
                string supported = GetSupportedLanguage(value);
                if (!string.IsNullOrEmpty(supported) && supported != _currentLanguage)
                {
                    SetLanguageAndCode(supported, GetLanguageCode(supported), true);
                }
            }
        }

        public static string CurrentLanguageCode
        {
            get
            {
                InitializeIfNeeded();
                return _currentLanguageCode;
            }
            set
            {
                InitializeIfNeeded();
                if (value == _currentLanguageCode)
                {
                    return;
                }
                string language = GetLanguageFromCode(value);
                if (!string.IsNullOrEmpty(language))
                {
                    SetLanguageAndCode(language, value, true);
                }
            }
        }

        /// <summary>The names of the languages of all sources, in their order, without repeats.</summary>
        public static List<string> GetAllLanguages(bool SkipDisabled = true)
        {
            InitializeIfNeeded();
            var names = new List<string>();
            foreach (LanguageSourceData source in _sources)
            {
                foreach (LanguageSourceData.Language language in source.Languages)
                {
                    if ((language.Enabled || !SkipDisabled) && !names.Contains(language.Name))
                    {
                        names.Add(language.Name);
                    }
                }
            }
            return names;
        }

        /// <summary>The term's text in the current language (or overrideLanguage): null when no source has the
        /// term. Right-to-left fixing and parameters do nothing here: the game's languages need neither.</summary>
        public static string GetTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true,
            bool applyParameters = false, GameObject localParametersRoot = null, string overrideLanguage = null)
        {
            InitializeIfNeeded();
            string language = overrideLanguage ?? _currentLanguage;
            foreach (LanguageSourceData source in _sources)
            {
                string translation = source.GetTranslation(Term, language);
                if (translation != null)
                {
                    return translation;
                }
            }
            return null;
        }

        /// <summary>Localizes the Localize components: the active and enabled ones, or with Force all of them.</summary>
        public static void LocalizeAll(bool Force = false)
        {
            InitializeIfNeeded();
            Localizers.RemoveAll(l => l == null);
            foreach (Localize localize in Localizers.ToArray())
            {
                localize.OnLocalize(Force);
            }
        }

        /// <summary>Called by a source after an import: picks a language if the current one is gone.</summary>
        internal static void OnSourceChanged()
        {
            if (_sources != null && string.IsNullOrEmpty(GetSupportedLanguage(_currentLanguage)))
            {
                SelectStartupLanguage();
            }
        }

        private static void InitializeIfNeeded()
        {
            if (_sources != null && (Application.persistentDataPath != _runDataPath || Time.frameCount < _lastFrame))
            {
                _sources = null;
                Localizers.RemoveAll(l => l == null);
            }
            _lastFrame = Time.frameCount;
            if (_sources != null)
            {
                return;
            }
            _runDataPath = Application.persistentDataPath;
            _currentLanguage = _currentLanguageCode = "";
            _sources = new List<LanguageSourceData> {new LanguageSourceData()};
            string builtIn = ReadBuiltInSource();
            if (builtIn != null)
            {
                _sources[0].Import_CSV(string.Empty, builtIn, eSpreadsheetUpdateMode.Replace, ',');
            }
            if (string.IsNullOrEmpty(_currentLanguage))
            {
                SelectStartupLanguage();
            }
        }

        /// <summary>The game's built-in I2Languages asset is not here: it is read from Resources/I2Languages
        /// (a CSV in I2's layout) if there is one, else from the game's own export of it,
        /// StreamingAssets/Localization/Localization.csv. With neither, the source starts empty.</summary>
        private static string ReadBuiltInSource()
        {
            TextAsset asset = Resources.Load<TextAsset>("I2Languages");
            if (asset != null)
            {
                return asset.text;
            }
            string export = Path.Combine(Application.streamingAssetsPath, "Localization", "Localization.csv");
            return File.Exists(export) ? File.ReadAllText(export) : null;
        }

        /// <summary>As I2 starts: the language remembered in PlayerPrefs, else the system's, else the first.</summary>
        private static void SelectStartupLanguage()
        {
            string language = GetSupportedLanguage(PlayerPrefs.GetString(LanguagePref, ""));
            if (string.IsNullOrEmpty(language))
            {
                language = GetSupportedLanguage(SystemLanguageName());
            }
            if (string.IsNullOrEmpty(language))
            {
                List<string> all = GetAllLanguages(true);
                language = all.Count > 0 ? all[0] : "";
            }
            if (!string.IsNullOrEmpty(language))
            {
                SetLanguageAndCode(language, GetLanguageCode(language), false);
            }
            else
            {
                _currentLanguage = _currentLanguageCode = "";
            }
        }

        private static string SystemLanguageName()
        {
            switch (Application.systemLanguage)
            {
                case SystemLanguage.ChineseSimplified:
                    return "Chinese (Simplified)";
                case SystemLanguage.ChineseTraditional:
                    return "Chinese (Traditional)";
                default:
                    return Application.systemLanguage.ToString();
            }
        }

        private static void SetLanguageAndCode(string language, string code, bool remember)
        {
            bool changed = language != _currentLanguage || code != _currentLanguageCode;
            _currentLanguage = language;
            _currentLanguageCode = code ?? "";
            if (remember)
            {
                PlayerPrefs.SetString(LanguagePref, language);
            }
            if (changed)
            {
                LocalizeAll(true);
            }
        }

        /// <summary>The enabled language of that name; failing that, one whose name without its region
        /// ("Chinese" for "Chinese (Simplified)") matches.</summary>
        private static string GetSupportedLanguage(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            List<string> languages = GetAllLanguages(true);
            string exact = languages.Find(l => string.Equals(l, name, StringComparison.OrdinalIgnoreCase));
            if (exact != null)
            {
                return exact;
            }
            string baseName = WithoutRegion(name);
            return languages.Find(l => string.Equals(WithoutRegion(l), baseName, StringComparison.OrdinalIgnoreCase));
        }

        private static string WithoutRegion(string name)
        {
            int open = name.IndexOf('(');
            return (open >= 0 ? name.Substring(0, open) : name).Trim();
        }

        /// <summary>The enabled language with this code; failing that, one with the same base code ("zh" for
        /// "zh-CN").</summary>
        private static string GetLanguageFromCode(string code)
        {
            if (string.IsNullOrEmpty(code))
            {
                return null;
            }
            LanguageSourceData.Language match = FindLanguage(l => string.Equals(l.Code, code, StringComparison.OrdinalIgnoreCase)) ??
                                                FindLanguage(l => !string.IsNullOrEmpty(l.Code) &&
                                                                  string.Equals(BaseCode(l.Code), BaseCode(code), StringComparison.OrdinalIgnoreCase));
            return match?.Name;
        }

        private static string BaseCode(string code)
        {
            int dash = code.IndexOf('-');
            return dash >= 0 ? code.Substring(0, dash) : code;
        }

        private static string GetLanguageCode(string language)
        {
            return FindLanguage(l => l.Name == language)?.Code ?? "";
        }

        private static LanguageSourceData.Language FindLanguage(Predicate<LanguageSourceData.Language> match)
        {
            foreach (LanguageSourceData source in _sources)
            {
                foreach (LanguageSourceData.Language language in source.Languages)
                {
                    if (language.Enabled && match(language))
                    {
                        return language;
                    }
                }
            }
            return null;
        }
    }
}
