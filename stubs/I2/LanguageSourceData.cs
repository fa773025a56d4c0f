// Stand-in for I2 Localization's LanguageSourceData, written from the game's use: a source of languages and
// terms that Import_CSV fills from I2's CSV export (Key,Type,Desc,<Language [code]>...), replacing or merging
// its data as eSpreadsheetUpdateMode says.
using System;
using System.Collections.Generic;
using System.Text;

namespace I2.Loc
{
    public enum eSpreadsheetUpdateMode
    {
        None,
        Replace,
        Merge,
        AddNewTerms,
    }

    public class LanguageSourceData
    {
        internal sealed class Language
        {
            internal string Name;
            internal string Code;
            /// <summary>
            /// I2 keeps a language's disabled state as a bit in a Flags byte, read through
            /// IsEnabled(). Here it is a plain bool that starts true.
            /// </summary>
            internal bool Enabled = true;
        }

        /// <summary>
        /// This differs from I2's TermData, which holds the type as an eTermType enum and the
        /// translations in an array indexed by language position. This stub keeps the type as the
        /// sheet's raw text and the translations keyed by language name.
        /// </summary>
        internal sealed class Term
        {
            internal string Type = "Text";
            internal string Description = "";
            // Translation by language name.
            internal readonly Dictionary<string, string> Translations = new Dictionary<string, string>();
        }

        // Language names with no code in brackets: the codes I2 knows them by.
        private static readonly Dictionary<string, string> KnownCodes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            {"English", "en"}, {"Chinese", "zh"}, {"Chinese (Simplified)", "zh-CN"}, {"Chinese (Traditional)", "zh-TW"},
            {"Japanese", "ja"}, {"Korean", "ko"}, {"French", "fr"}, {"German", "de"}, {"Spanish", "es"},
            {"Russian", "ru"}, {"Portuguese", "pt"}, {"Italian", "it"},
        };

        /// <summary>
        /// Kept internal in this stub. I2 exposes a source's languages and terms publicly as
        /// mLanguages and mTerms, with lookups such as GetTermData and TryGetTranslation, none of
        /// which this stub has.
        /// </summary>
        internal readonly List<Language> Languages = new List<Language>();
        internal readonly Dictionary<string, Term> Terms = new Dictionary<string, Term>();

        /// <summary>Reads I2's CSV layout into this source. Category, when given, prefixes each term
        /// ("Category/Key"). Returns an error message, or an empty string when all went well.</summary>
        public string Import_CSV(string Category, string CSVstring, eSpreadsheetUpdateMode UpdateMode = eSpreadsheetUpdateMode.Replace, char Separator = ',')
        {
            if (UpdateMode == eSpreadsheetUpdateMode.None)
            {
                return string.Empty;
            }
            List<string[]> rows = ReadCsv(CSVstring ?? "", Separator);
            if (rows.Count == 0 || rows[0].Length < 2)
            {
                return "Bad Spreadsheet Format.\nFirst columns should be 'Key', 'Type' and 'Desc'";
            }

            string[] header = rows[0];
            int typeColumn = -1, descColumn = -1, firstLanguage = 1;
            if (header.Length > firstLanguage && header[firstLanguage].Trim().Equals("Type", StringComparison.OrdinalIgnoreCase))
            {
                typeColumn = firstLanguage++;
            }
            if (header.Length > firstLanguage && (header[firstLanguage].Trim().Equals("Desc", StringComparison.OrdinalIgnoreCase) ||
                                                  header[firstLanguage].Trim().Equals("Description", StringComparison.OrdinalIgnoreCase)))
            {
                descColumn = firstLanguage++;
            }

            if (UpdateMode == eSpreadsheetUpdateMode.Replace)
            {
                Languages.Clear();
                Terms.Clear();
            }

            // The language of each column, added to the source when it is new.
            var columns = new Language[header.Length];
            for (int i = firstLanguage; i < header.Length; i++)
            {
                Language parsed = ParseLanguage(header[i]);
                if (parsed == null)
                {
                    continue;
                }
                Language existing = Languages.Find(l => l.Name == parsed.Name);
                if (existing == null)
                {
                    Languages.Add(parsed);
                    existing = parsed;
                }
                else if (!string.IsNullOrEmpty(parsed.Code))
                {
                    existing.Code = parsed.Code;
                }
                columns[i] = existing;
            }

            for (int r = 1; r < rows.Count; r++)
            {
                string[] row = rows[r];
                string key = row[0].Trim().Replace('\\', '/');
                if (key.Length == 0)
                {
                    continue;
                }
                if (!string.IsNullOrEmpty(Category))
                {
                    key = Category + "/" + key;
                }
                bool isNew = !Terms.TryGetValue(key, out Term term);
                if (!isNew && UpdateMode == eSpreadsheetUpdateMode.AddNewTerms)
                {
                    continue;
                }
                if (isNew)
                {
                    term = new Term();
                    Terms[key] = term;
                }
                if (typeColumn >= 0 && typeColumn < row.Length && row[typeColumn].Length > 0)
                {
                    term.Type = row[typeColumn];
                }
                if (descColumn >= 0 && descColumn < row.Length && row[descColumn].Length > 0)
                {
                    term.Description = row[descColumn];
                }
                for (int i = firstLanguage; i < header.Length && i < row.Length; i++)
                {
                    // A merge keeps what the source has where the sheet's cell is empty.
                    if (columns[i] != null && (isNew || row[i].Length > 0))
                    {
                        term.Translations[columns[i].Name] = row[i];
                    }
                }
            }
            LocalizationManager.OnSourceChanged();
            return string.Empty;
        }

        /// <summary>The text of a term in a language. A term that exists but has no text in that language falls
        /// back to the first language that has one (I2's default); a term that does not exist gives null.</summary>
        internal string GetTranslation(string term, string language)
        {
            if (string.IsNullOrEmpty(term) || !Terms.TryGetValue(term, out Term data))
            {
                return null;
            }
            if (language != null && data.Translations.TryGetValue(language, out string text) && !string.IsNullOrEmpty(text))
            {
                return text;
            }
            foreach (Language each in Languages)
            {
                if (each.Enabled && data.Translations.TryGetValue(each.Name, out text) && !string.IsNullOrEmpty(text))
                {
                    return text;
                }
            }
            return string.Empty;
        }

        /// <summary>"English [en]", "Chinese (Simplified) [zh]" or a bare name; a leading '$' marks a disabled
        /// language, as I2 exports it.</summary>
        private static Language ParseLanguage(string header)
        {
            string text = header.Trim();
            var language = new Language();
            if (text.StartsWith("$"))
            {
                language.Enabled = false;
                text = text.Substring(1).Trim();
            }
            int open = text.LastIndexOf('[');
            if (open >= 0 && text.EndsWith("]"))
            {
                language.Code = text.Substring(open + 1, text.Length - open - 2).Trim();
                text = text.Substring(0, open).Trim();
            }
            if (text.Length == 0)
            {
                return null;
            }
            language.Name = text;
            if (string.IsNullOrEmpty(language.Code))
            {
                language.Code = KnownCodes.TryGetValue(text, out string code) ? code : "";
            }
            return language;
        }

        /// <summary>Splits CSV text into rows of fields: quoted fields may hold separators, doubled quotes and
        /// line breaks. Every row is padded to the header's width.</summary>
        private static List<string[]> ReadCsv(string text, char separator)
        {
            var rows = new List<string[]>();
            var row = new List<string>();
            var field = new StringBuilder();
            bool quoted = false, fieldStarted = false;
            text = text.TrimStart('\uFEFF');
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    if (c == '"')
                    {
                        if (i + 1 < text.Length && text[i + 1] == '"')
                        {
                            field.Append('"');
                            i++;
                        }
                        else
                        {
                            quoted = false;
                        }
                    }
                    else
                    {
                        field.Append(c);
                    }
                }
                else if (c == '"' && field.Length == 0)
                {
                    quoted = true;
                    fieldStarted = true;
                }
                else if (c == separator)
                {
                    row.Add(field.ToString());
                    field.Clear();
                    fieldStarted = true;
                }
                else if (c == '\r' || c == '\n')
                {
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                    {
                        i++;
                    }
                    EndRow(rows, row, field, fieldStarted);
                    fieldStarted = false;
                }
                else
                {
                    field.Append(c);
                    fieldStarted = true;
                }
            }
            EndRow(rows, row, field, fieldStarted);

            int width = rows.Count > 0 ? rows[0].Length : 0;
            for (int i = 0; i < rows.Count; i++)
            {
                if (rows[i].Length < width)
                {
                    string[] padded = new string[width];
                    rows[i].CopyTo(padded, 0);
                    for (int j = rows[i].Length; j < width; j++)
                    {
                        padded[j] = "";
                    }
                    rows[i] = padded;
                }
            }
            return rows;
        }

        private static void EndRow(List<string[]> rows, List<string> row, StringBuilder field, bool fieldStarted)
        {
            if (fieldStarted || row.Count > 0 || field.Length > 0)
            {
                row.Add(field.ToString());
                rows.Add(row.ToArray());
            }
            row.Clear();
            field.Clear();
        }
    }
}
