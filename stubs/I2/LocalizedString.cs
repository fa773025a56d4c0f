// Stand-in for I2 Localization's LocalizedString, written from the game's use: a serialized term (mTerm) that
// reads as its translation in the current language.
using System;

namespace I2.Loc
{
    [Serializable]
    public struct LocalizedString
    {
        public string mTerm;

        public static implicit operator string(LocalizedString s)
        {
            return s.ToString();
        }

        public override string ToString()
        {
            return LocalizationManager.GetTranslation(mTerm);
        }
    }
}
