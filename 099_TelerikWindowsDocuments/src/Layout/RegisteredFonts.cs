using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Telerik.Windows.Documents.Layout
{
    /// <summary>
    /// Represents a collection containing <see cref="Telerik.Windows.Documents.Layout.FontFamilyInfo"/>.
    /// </summary>
    public class RegisteredFonts : IEnumerable<FontFamilyInfo>, INotifyCollectionChanged
    {
        private List<FontFamilyInfo> registeredFonts;

        internal RegisteredFonts(IEnumerable<FontFamilyInfo> fontFamilies)
        {
            this.registeredFonts = new List<FontFamilyInfo>(fontFamilies);
        }

        /// <summary>
        /// Adds <paramref name="fontFamily"/> to the collection.
        /// </summary>
        /// <param name="fontFamily">The font family.</param>
        internal void Add(FontFamilyInfo fontFamily)
        {
            this.registeredFonts.Add(fontFamily);

            // The event reports the index the item was appended at, the last index, so bound lists
            // can insert it without a reset.
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, fontFamily, this.registeredFonts.Count - 1));
        }

        /// <summary>
        /// Removes <paramref name="fontFamily"/> from the collection.
        /// </summary>
        /// <param name="fontFamily">The font family.</param>
        /// <returns>True if successfully removed, false otherwise.</returns>
        internal bool Remove(FontFamilyInfo fontFamily)
        {
            // Only the first equal entry is removed when duplicates exist, and its index is
            // reported in the event.
            int indexOf = this.registeredFonts.IndexOf(fontFamily);
            if (indexOf > -1)
            {
                this.registeredFonts.RemoveAt(indexOf);

                this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, fontFamily, indexOf));

                return true;
            }

            return false;
        }

        /// <summary>
        /// Occurs when items added or removed.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// Triggers the <see cref="CollectionChanged"/> event.
        /// </summary>
        /// <param name="e">The <see cref="System.Collections.Specialized.NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // Raised synchronously on the caller's thread, after the list has already changed.
            if (this.CollectionChanged != null)
            {
                this.CollectionChanged(this, e);
            }
        }

        /// <summary>
        /// Returns an enumerator to iterate through the collection.
        /// </summary>
        /// <returns></returns>
        public IEnumerator<FontFamilyInfo> GetEnumerator()
        {
            // Hands out the list's own enumerator, so registering or removing a font while
            // enumerating throws InvalidOperationException.
            return this.registeredFonts.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator to iterate through the collection.
        /// </summary>
        /// <returns></returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.registeredFonts.GetEnumerator();
        }
    }
}
