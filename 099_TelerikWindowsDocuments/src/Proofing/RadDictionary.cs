using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Telerik.Windows.Documents.Proofing
{
    /// <summary>
    /// Represents a dictionary of words in a document.
    /// </summary>
    public class RadDictionary : IWordDictionary
    {
        /// <summary>
        /// Mapping a word to a Tuple of its metaphone key and its alternate metaphone key.
        /// </summary>
        protected Dictionary<string, Tuple<string, string>> metaphoneByWord;

        /// <summary>
        /// Mapping a metaphone key to a list of words that have this key.
        /// </summary>
        protected Dictionary<string, List<string>> wordsByMetaphone;

        /// <summary>
        /// Mapping an alternate metaphone key to a list of words that have this key.
        /// </summary>
        protected Dictionary<string, List<string>> wordsByMetaphoneAlternate;

        /// <summary>
        /// The array of words in the dictionary.
        /// <remarks>
        /// This field is not CLS compliant. Please use the <see cref="WordsList"/> property, 
        /// which is CLS compliant to access it.
        /// </remarks>
        /// </summary>
        [Obsolete("This field is obsolete as it is not CLS compliant. Please use the WordsList property")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        [System.CLSCompliant(false)]
        protected List<string> words;

        /// <summary>
        /// Gets a value indicating whether the dictionary is loaded, or still loading.
        /// </summary>
        /// <value><c>true</c> when the dictionary is loaded and contains data; otherwise, <c>false</c>.</value>
        protected bool DictionaryLoaded
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the words in the dictionary.
        /// </summary>
        /// <value>The words.</value>
        public IEnumerable<string> Words
        {
            get
            {
                this.EnsureDictionaryLoaded();
                // This enumerates the keys of metaphoneByWord, not WordsList, so each word appears
                // once even if it was loaded twice.
                return this.metaphoneByWord.Keys;
            }
        }

        /// <summary>
        /// Gets the words list.
        /// </summary>
        /// <value>The words list.</value>
        protected List<string> WordsList { get { return words; } set { words = value; } }

        /// <summary>
        /// Initializes a new instance of the <see cref="RadDictionary"/> class.
        /// </summary>
        public RadDictionary() : this(0)
        {
        }

        /// <summary>
        /// The lock object used for thread safety 
        /// when the dictionary is lazily loaded by the <see cref="EnsureDictionaryLoaded()"/> method.
        /// </summary>
        private object ensureDictionaryLoadedLockObject = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="RadDictionary"/> class.
        /// </summary>
        /// <param name="expectedSize">Size of the expected.</param>
        public RadDictionary(int expectedSize)
        {
            this.Init(expectedSize);
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <param name="expectedSize">Size of the expected.</param>
        protected void Init(int expectedSize)
        {
            this.WordsList = new List<string>(expectedSize);
            // Capacity is a third above the expected word count, e.g. 3000 expected words gives
            // 4000. A negative expectedSize throws from the List constructor on the line above.
            this.metaphoneByWord = new Dictionary<string, Tuple<string, string>>(expectedSize * 4 / 3);
            // Both key maps start at 65536 buckets whatever expectedSize is, so even an empty
            // dictionary allocates them.
            this.wordsByMetaphone = new Dictionary<string, List<string>>(65536);
            this.wordsByMetaphoneAlternate = new Dictionary<string, List<string>>(65536);
        }

        /// <summary>
        /// Loads the specified entries.
        /// </summary>
        /// <param name="entries">The entries.</param>
        protected void Load(IEnumerable<string> entries)
        {
            foreach (string entry in entries)
            {
                // Each entry must have the form word:metaphone:alternate. Fewer than three parts
                // throws IndexOutOfRangeException, and parts after the third are ignored.
                string[] entryComponents = entry.Split(':');
                string word = entryComponents[0];
                string metaphone = entryComponents[1];
                string metaphoneAlternate = entryComponents[2];

                // A duplicate word is added here again and to both key lists, while
                // metaphoneByWord keeps only its last pair of keys.
                this.WordsList.Add(word);
                this.AddWordToMetaphoneDictionaries(word, metaphone, metaphoneAlternate);
            }
        }

        /// <summary>
        /// Adds the word to metaphone dictionaries.
        /// </summary>
        /// <param name="word">The word.</param>
        /// <param name="metaphone">The metaphone.</param>
        /// <param name="metaphoneAlternate">The metaphone alternate.</param>
        protected void AddWordToMetaphoneDictionaries(string word, string metaphone, string metaphoneAlternate)
        {
            // A key's list is created the first time the key is seen, so every key present maps to
            // a non-null list.
            if (!this.wordsByMetaphone.ContainsKey(metaphone))
            {
                this.wordsByMetaphone[metaphone] = new List<string>();
            }
            this.wordsByMetaphone[metaphone].Add(word);
            if (!this.wordsByMetaphoneAlternate.ContainsKey(metaphoneAlternate))
            {
                this.wordsByMetaphoneAlternate[metaphoneAlternate] = new List<string>();
            }
            this.wordsByMetaphoneAlternate[metaphoneAlternate].Add(word);
            // Writing by indexer means a repeated word replaces its earlier keys here instead of
            // throwing.
            this.metaphoneByWord[word] = new Tuple<string, string>(metaphone, metaphoneAlternate);
        }

        /// <summary>
        /// Removes the word from metaphone dictionaries.
        /// </summary>
        /// <param name="word">The word.</param>
        /// <param name="metaphone">The metaphone.</param>
        /// <param name="metaphoneAlternate">The metaphone alternate.</param>
        protected void RemoveWordFromMetaphoneDictionaries(string word, string metaphone, string metaphoneAlternate)
        {
            // Both keys must already be in the maps, or this throws KeyNotFoundException.
            // List.Remove drops only the first occurrence, and a list left empty stays in the map.
            this.wordsByMetaphone[metaphone].Remove(word);
            this.wordsByMetaphoneAlternate[metaphoneAlternate].Remove(word);
            this.metaphoneByWord.Remove(word);
        }

        /// <summary>
        /// Checks to see if the dictionary contains the specified word.
        /// </summary>
        /// <param name="word">The word.</param>
        /// <returns>
        /// A value indicating whether the word is in the dictionary.
        /// </returns>
        public bool ContainsWord(string word)
        {
            this.EnsureDictionaryLoaded();
            // Lookup uses the default string comparer, so it is exact and case-sensitive.
            return this.metaphoneByWord.ContainsKey(word);
        }

        /// <summary>
        /// Gets the metaphone key for a given word.
        /// </summary>
        /// <page>Telerik.Documents.Proofing.RadDictionary.GetMetaphoneKeyFromWord(@word)</page>
        /// <param name="word">The word.</param>
        /// <returns>
        /// The MetaphoneKey.
        /// </returns>
        public string GetMetaphoneKey(string word)
        {
            this.EnsureDictionaryLoaded();

            Tuple<string, string> metaphones;
            if (this.metaphoneByWord.TryGetValue(word, out metaphones))
            {
                return metaphones.Item1;
            }
            // An unknown word yields an empty string, never null.
            return "";
        }

        /// <summary>
        /// Gets the words stored under the given metaphone key.
        /// </summary>
        /// <page>Telerik.Documents.Proofing.RadDictionary.GetWordsByMetaphoneKeyOfWord(@word)</page>
        /// <param name="word">The metaphone key.</param>
        /// <returns>
        /// A list of words that have the given metaphone key.
        /// </returns>
        public IEnumerable<string> GetWordsByMetaphoneKey(string word)
        {
            this.EnsureDictionaryLoaded();

            List<string> similarWords;
            // The parameter is matched as a metaphone key, not as a word. The returned list is the
            // stored one, not a copy.
            if (this.wordsByMetaphone.TryGetValue(word, out similarWords))
            {
                return similarWords;
            }
            // One shared empty array is returned for every miss, so nothing is allocated.
            return emptyStringArray;
        }

        /// <summary>
        /// Loads the dictionary from the specified stream.
        /// </summary>
        /// <param name="stream">The stream.</param>
        public void Load(Stream stream)
        {
            var dictionaryEntries = new List<string>();
            // Disposing the StreamReader also closes the caller's stream.
            using (var reader = new StreamReader(stream))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // skip empty lines...
                    if (line == "")
                    {
                        continue;
                    }
                    dictionaryEntries.Add(line);
                }
            }

            // Loading from a stream does not set DictionaryLoaded. A later EnsureDictionaryLoaded
            // still runs the override once.
            this.Load(dictionaryEntries);
        }

        /// <summary>
        /// Ensures the dictionary is loaded.
        /// </summary>
        protected void EnsureDictionaryLoaded()
        {
            if (this.DictionaryLoaded)
            {
                return;
            }

            // The second check inside the lock stops two threads that both saw false from running
            // the override twice.
            lock (this.ensureDictionaryLoadedLockObject)
            {
                if (this.DictionaryLoaded)
                {
                    return;
                }

                // If the override throws, the flag stays false, so the next call retries the load.
                this.EnsureDictionaryLoadedOverride();

                this.DictionaryLoaded = true;
            }
        }

        /// <summary>
        /// Called the first time when data about the dictionary is needed 
        /// and it is not loaded yet.
        /// This method MUST NOT fire the <see cref="DataChanged"/> event.
        /// Override it to load the entries of the dictionary; 
        /// the dictionary is marked as loaded after it returns.
        /// </summary>
        protected virtual void EnsureDictionaryLoadedOverride()
        {
        }

        /// <summary>
        /// Occurs when data changed.
        /// </summary>
        public event EventHandler DataChanged;

        /// <summary>
        /// Raises the <see cref="E:DataChanged"/> event.
        /// </summary>
        protected virtual void OnDataChanged()
        {
            if (this.DataChanged != null)
            {
                this.DataChanged(this, EventArgs.Empty);
            }
        }

        private static readonly string[] emptyStringArray = new string[0];
    }
}
