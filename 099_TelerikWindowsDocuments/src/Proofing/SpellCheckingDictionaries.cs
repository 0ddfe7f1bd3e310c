using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;

namespace Telerik.Windows.Documents.Proofing
{
    /// <summary>
    /// The words the user chose to ignore in the box (letter case aside), for the session.
    /// </summary>
    public class IgnoredWordDictionary : IIgnoredWordDictionary
    {
        private readonly HashSet<string> words = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public IEnumerable<string> Words
        {
            get
            {
                return this.words;
            }
        }

        public void AddWord(string word)
        {
            if (!string.IsNullOrEmpty(word) && this.words.Add(word))
            {
                this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, word));
            }
        }

        public bool RemoveWord(string word)
        {
            if (word != null && this.words.Remove(word))
            {
                this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, word));
                return true;
            }

            return false;
        }

        public void Clear()
        {
            if (this.words.Count > 0)
            {
                this.words.Clear();
                this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        public bool ContainsWord(string word)
        {
            return word != null && this.words.Contains(word);
        }

        private void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            NotifyCollectionChangedEventHandler handler = this.CollectionChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }

    /// <summary>
    /// The words the user added to the spell checker's dictionary (as written). It keeps no phonetic keys, so its
    /// words are suggested by their spelling alone.
    /// </summary>
    public abstract class CustomWordDictionaryBase : ICustomWordDictionary
    {
        private readonly HashSet<string> words = new HashSet<string>(StringComparer.Ordinal);

        public event EventHandler WordsChanged;

        public IEnumerable<string> Words
        {
            get
            {
                return this.words;
            }
        }

        public bool ContainsWord(string word)
        {
            return word != null && this.words.Contains(word);
        }

        public string GetMetaphoneKey(string word)
        {
            return string.Empty;
        }

        public IEnumerable<string> GetWordsByMetaphoneKey(string word)
        {
            return Enumerable.Empty<string>();
        }

        public virtual void AddWord(string word)
        {
            if (!string.IsNullOrEmpty(word) && this.words.Add(word))
            {
                this.OnWordsChanged();
            }
        }

        public virtual bool RemoveWord(string word)
        {
            if (word != null && this.words.Remove(word))
            {
                this.OnWordsChanged();
                return true;
            }

            return false;
        }

        protected void LoadWords(IEnumerable<string> loadedWords)
        {
            foreach (string word in loadedWords)
            {
                if (!string.IsNullOrWhiteSpace(word))
                {
                    this.words.Add(word.Trim());
                }
            }
        }

        protected virtual void OnWordsChanged()
        {
            EventHandler handler = this.WordsChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// A custom dictionary kept only while the application runs (where isolated storage cannot be used).
    /// </summary>
    public class RadNonPersistentCustomDictionary : CustomWordDictionaryBase
    {
    }

    /// <summary>
    /// A custom dictionary kept in the user's isolated storage (a file of a word a line), read when made and
    /// written whenever a word is added or removed. Making it throws <see cref="IsolatedStorageException"/> when
    /// the storage cannot be used.
    /// </summary>
    public class RadIsolatedStorageCustomDictionary : CustomWordDictionaryBase
    {
        public const string DefaultFileName = "RadRichTextBoxCustomDictionary.txt";

        private readonly string fileName;

        public RadIsolatedStorageCustomDictionary()
            : this(DefaultFileName)
        {
        }

        public RadIsolatedStorageCustomDictionary(string fileName)
        {
            this.fileName = string.IsNullOrEmpty(fileName) ? DefaultFileName : fileName;
            using (IsolatedStorageFile storage = IsolatedStorageFile.GetUserStoreForAssembly())
            {
                if (storage.FileExists(this.fileName))
                {
                    using (IsolatedStorageFileStream stream = storage.OpenFile(this.fileName, FileMode.Open, FileAccess.Read))
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        List<string> loaded = new List<string>();
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            loaded.Add(line);
                        }

                        this.LoadWords(loaded);
                    }
                }
            }
        }

        protected override void OnWordsChanged()
        {
            try
            {
                using (IsolatedStorageFile storage = IsolatedStorageFile.GetUserStoreForAssembly())
                using (IsolatedStorageFileStream stream = storage.OpenFile(this.fileName, FileMode.Create, FileAccess.Write))
                using (StreamWriter writer = new StreamWriter(stream))
                {
                    foreach (string word in this.Words)
                    {
                        writer.WriteLine(word);
                    }
                }
            }
            catch (IsolatedStorageException)
            {
            }
            catch (IOException)
            {
            }

            base.OnWordsChanged();
        }
    }
}
