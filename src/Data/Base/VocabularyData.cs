/*
 * Serializable pairing of a vocabulary entry with a localized phrase and a longer localized
 * description.
 */
using Sirenix.OdinInspector;
using System;
using RensaNix.SyreTia.Ability.Condition;
using RensaNix.SyreTia.Attributes;
using I2.Loc;

namespace RensaNix.SyreTia.Data.Base
{
    [Serializable]
    public class VocabularyData
    {
        [TableColumnWidth(100, true)]
        public Vocabulary Vocabulary;

        [ShowLocalization, TableColumnWidth(200, true)]
        public LocalizedString Phrase;

        [ShowLocalization]
        public LocalizedString Description;

        public string GetFullDescription()
        {
            // Rich text with the phrase in bold on the first line and the description on the next,
            // each taken from the LocalizedString's string form.
            return $"<b>{Phrase}</b>\n{Description}";
        }
    }
}
