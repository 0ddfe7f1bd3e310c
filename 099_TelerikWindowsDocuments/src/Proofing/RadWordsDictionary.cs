/*
 * Holds a plain set of spell-check words with no phonetic keys. Both Load overloads add to the
 * existing set rather than replacing it. They skip empty or null entries and entries starting with
 * '#', and the HashSet silently drops duplicates. Lookups are exact and case-sensitive, since the
 * HashSet uses the default string comparer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Telerik.Windows.Documents.Proofing
{
    /// <summary>
    /// Implementation of <see cref="IWordDictionary"/> that stores the words without meta data, thus occupying less memory.
    /// Useful for implementing spellchecking of languages without Metaphone algorithm implementation.
    /// </summary>
    public class RadWordsDictionary : IWordDictionary
    {
        private static readonly char MetaDataStartSymbol = '#';
        private readonly HashSet<string> words;

        /// <summary>
        /// Initializes a new instance of the <see cref="RadWordsDictionary"/>class.
        /// </summary>
        public RadWordsDictionary()
        {
            this.words = new HashSet<string>();
        }

        ///<inheritdoc/>
        public IEnumerable<string> Words
        {
            get
            {
                return this.words;
            }
        }

        ///<inheritdoc/>
        public void Load(Stream stream)
        {
            // Disposing the reader also closes the caller's stream, so the stream cannot be read
            // again afterwards.
            using (StreamReader reader = new StreamReader(stream))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // Lines are not trimmed, so surrounding spaces become part of the stored word.
                    if (IsValidWord(line))
                    {
                        this.words.Add(line);
                    }
                }
            }
        }

        ///<inheritdoc/>
        public void Load(IEnumerable<string> words)
        {
            foreach (string word in words)
            {
                if (IsValidWord(word))
                {
                    this.words.Add(word);
                }
            }
        }

        ///<inheritdoc/>
        public bool ContainsWord(string word)
        {
            return this.words.Contains(word);
        }

        ///<inheritdoc/>
        public string GetMetaphoneKey(string word)
        {
            // There is no metaphone support: the key is always empty and lookups by key return
            // nothing. Callers that rely on keys get no results from this dictionary.
            return string.Empty;
        }

        ///<inheritdoc/>
        public IEnumerable<string> GetWordsByMetaphoneKey(string word)
        {
            return Enumerable.Empty<string>();
        }

        private static bool IsValidWord(string word)
        {
            if (String.IsNullOrEmpty(word))
            {
                return false;
            }

            // Only the first character is checked, so a '#' later in a line is kept as part of the
            // word.
            if (word[0] == RadWordsDictionary.MetaDataStartSymbol)
            {
                return false;
            }

            return true;
        }
    }
}
