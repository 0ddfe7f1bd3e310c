using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Telerik.Windows.Documents.Proofing
{
    /// <summary>
    /// The rich-text box's spell checker: words are looked up in the dictionaries of its culture (added by
    /// <see cref="AddDictionary(IWordDictionary, CultureInfo)"/>) and in the user's custom dictionary, as written
    /// or in lower case. Words in capitals and words with digits pass unless the settings say to check them; a
    /// checker with no dictionary finds nothing wrong. Suggestions are the dictionaries' words that sound alike
    /// (by their phonetic keys) or are spelled alike (at most two edits away), nearest first.
    /// </summary>
    public class DocumentSpellChecker : ISpellChecker
    {
        private const int MaxSuggestions = 10;
        private const int MaxEditDistance = 2;

        private readonly Dictionary<CultureInfo, List<IWordDictionary>> dictionaries = new Dictionary<CultureInfo, List<IWordDictionary>>();
        private readonly ICustomWordDictionary customDictionary;

        public DocumentSpellChecker()
            : this(new RadNonPersistentCustomDictionary())
        {
        }

        public DocumentSpellChecker(ICustomWordDictionary customDictionary)
        {
            this.customDictionary = customDictionary;
            this.Settings = new SpellCheckerSettings();
            this.SpellCheckingCulture = CultureInfo.InvariantCulture;
            this.AutomaticallyLoadDefaultDictionaries = true;

            CustomWordDictionaryBase custom = customDictionary as CustomWordDictionaryBase;
            if (custom != null)
            {
                custom.WordsChanged += (sender, e) => this.OnDataChanged();
            }
        }

        public event EventHandler DataChanged;

        public SpellCheckerSettings Settings { get; private set; }

        /// <summary>
        /// Whether the box composes the default dictionaries into the checker when spell checking starts.
        /// </summary>
        public bool AutomaticallyLoadDefaultDictionaries { get; set; }

        /// <summary>
        /// The culture whose dictionaries are used; the invariant culture's dictionaries are used for any culture.
        /// </summary>
        public CultureInfo SpellCheckingCulture { get; set; }

        public void AddDictionary(IWordDictionary dictionary, CultureInfo culture)
        {
            if (dictionary == null)
            {
                throw new ArgumentNullException("dictionary");
            }

            culture = culture ?? CultureInfo.InvariantCulture;
            List<IWordDictionary> list;
            if (!this.dictionaries.TryGetValue(culture, out list))
            {
                list = new List<IWordDictionary>();
                this.dictionaries[culture] = list;
            }

            if (!list.Contains(dictionary))
            {
                list.Add(dictionary);
                this.OnDataChanged();
            }
        }

        public bool RemoveDictionary(IWordDictionary dictionary, CultureInfo culture)
        {
            List<IWordDictionary> list;
            if (this.dictionaries.TryGetValue(culture ?? CultureInfo.InvariantCulture, out list) && list.Remove(dictionary))
            {
                this.OnDataChanged();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Nothing to load: the dictionaries are added to the checker loaded.
        /// </summary>
        public void EnsureDictionariesAreLoaded()
        {
        }

        public bool CheckWordIsCorrect(string word)
        {
            if (string.IsNullOrEmpty(word))
            {
                return true;
            }

            if (!this.Settings.SpellCheckWordsWithNumbers && word.Any(char.IsDigit))
            {
                return true;
            }

            if (!this.Settings.SpellCheckUppercaseWords && word.Any(char.IsLetter) && word.Where(char.IsLetter).All(char.IsUpper))
            {
                return true;
            }

            List<IWordDictionary> active = this.GetActiveDictionaries().ToList();
            if (active.Count == 0)
            {
                return true;
            }

            string lower = word.ToLower(this.SpellCheckingCulture);
            foreach (IWordDictionary dictionary in active.Concat(this.GetCustomDictionaries()))
            {
                if (dictionary.ContainsWord(word) || dictionary.ContainsWord(lower))
                {
                    return true;
                }
            }

            return false;
        }

        public ICollection<string> GetSuggestions(string word)
        {
            if (string.IsNullOrEmpty(word))
            {
                return new List<string>();
            }

            string lower = word.ToLower(this.SpellCheckingCulture);
            HashSet<string> candidates = new HashSet<string>();
            foreach (IWordDictionary dictionary in this.GetActiveDictionaries().Concat(this.GetCustomDictionaries()))
            {
                string key = dictionary.GetMetaphoneKey(lower);
                if (!string.IsNullOrEmpty(key))
                {
                    candidates.UnionWith(dictionary.GetWordsByMetaphoneKey(key));
                }

                foreach (string candidate in dictionary.Words)
                {
                    if (Math.Abs(candidate.Length - word.Length) <= MaxEditDistance
                        && candidate.Length > 0 && char.ToLowerInvariant(candidate[0]) == char.ToLowerInvariant(lower[0]))
                    {
                        candidates.Add(candidate);
                    }
                }
            }

            return candidates
                .Select(candidate => new { Word = candidate, Distance = EditDistance(lower, candidate.ToLower(this.SpellCheckingCulture)) })
                .Where(item => item.Distance <= MaxEditDistance && item.Distance > 0)
                .OrderBy(item => item.Distance)
                .ThenBy(item => item.Word, StringComparer.CurrentCulture)
                .Take(MaxSuggestions)
                .Select(item => char.IsUpper(word[0]) ? char.ToUpper(item.Word[0], this.SpellCheckingCulture) + item.Word.Substring(1) : item.Word)
                .ToList();
        }

        public void AddWord(string word)
        {
            CustomWordDictionaryBase custom = this.customDictionary as CustomWordDictionaryBase;
            if (custom != null)
            {
                custom.AddWord(word);
            }
        }

        public ICustomWordDictionary GetCustomDictionary()
        {
            return this.customDictionary;
        }

        private IEnumerable<IWordDictionary> GetActiveDictionaries()
        {
            List<IWordDictionary> list;
            if (this.SpellCheckingCulture != null && !CultureInfo.InvariantCulture.Equals(this.SpellCheckingCulture)
                && this.dictionaries.TryGetValue(this.SpellCheckingCulture, out list))
            {
                foreach (IWordDictionary dictionary in list)
                {
                    yield return dictionary;
                }
            }

            if (this.dictionaries.TryGetValue(CultureInfo.InvariantCulture, out list))
            {
                foreach (IWordDictionary dictionary in list)
                {
                    yield return dictionary;
                }
            }
        }

        private IEnumerable<IWordDictionary> GetCustomDictionaries()
        {
            if (this.customDictionary != null)
            {
                yield return this.customDictionary;
            }
        }

        private static int EditDistance(string first, string second)
        {
            int[,] distance = new int[first.Length + 1, second.Length + 1];
            for (int i = 0; i <= first.Length; i++)
            {
                distance[i, 0] = i;
            }

            for (int j = 0; j <= second.Length; j++)
            {
                distance[0, j] = j;
            }

            for (int i = 1; i <= first.Length; i++)
            {
                for (int j = 1; j <= second.Length; j++)
                {
                    int cost = first[i - 1] == second[j - 1] ? 0 : 1;
                    distance[i, j] = Math.Min(Math.Min(distance[i - 1, j] + 1, distance[i, j - 1] + 1), distance[i - 1, j - 1] + cost);
                    if (i > 1 && j > 1 && first[i - 1] == second[j - 2] && first[i - 2] == second[j - 1])
                    {
                        distance[i, j] = Math.Min(distance[i, j], distance[i - 2, j - 2] + cost);
                    }
                }
            }

            return distance[first.Length, second.Length];
        }

        private void OnDataChanged()
        {
            EventHandler handler = this.DataChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
