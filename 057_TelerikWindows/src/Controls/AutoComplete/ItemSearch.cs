namespace Telerik.Windows.Controls
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    /// <summary>
    /// Finds the items whose text matches the search text.
    /// </summary>
    public interface IFilteringBehavior
    {
        IEnumerable<object> FindMatchingItems(string searchText, IList items, IEnumerable<object> escapedItems, string textSearchPath, TextSearchMode textSearchMode);
    }

    /// <summary>
    /// A search that reports the items it finds later, through <see cref="ItemsFound"/>.
    /// </summary>
    public interface IAsyncItemSearch
    {
        event EventHandler<AsyncItemSearchEventArgs> ItemsFound;

        void FindItems(Predicate<object> match);
    }

    public class AsyncItemSearchEventArgs : EventArgs
    {
        public AsyncItemSearchEventArgs(IEnumerable<object> items)
            : this(items, false, null)
        {
        }

        /// <param name="items">The items found.</param>
        /// <param name="isIncomplete">True when the search was cancelled or failed before it went through all items.</param>
        /// <param name="error">What made the search fail, if anything.</param>
        public AsyncItemSearchEventArgs(IEnumerable<object> items, bool isIncomplete, Exception error)
        {
            this.Items = items;
            this.IsIncomplete = isIncomplete;
            this.Error = error;
        }

        public IEnumerable<object> Items { get; private set; }

        public bool IsIncomplete { get; private set; }

        public Exception Error { get; private set; }
    }

    public class TextChangedByUserInteractionEventArgs : EventArgs
    {
        public TextChangedByUserInteractionEventArgs(string text)
        {
            this.Text = text;
        }

        public string Text { get; private set; }
    }
}

namespace Telerik.Windows.Controls.Primitives
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;

    /// <summary>
    /// The text box that an auto-complete mode reads and writes.
    /// </summary>
    public interface ITextSource
    {
        event CancelEventHandler PreviewTextChangedByUserInteraction;

        event EventHandler<TextChangedByUserInteractionEventArgs> TextChangedByUserInteraction;

        event EventHandler SelectionChanged;

        string Text { get; set; }

        int SelectionStart { get; set; }

        int SelectionLength { get; set; }
    }

    /// <summary>
    /// How items chosen through typed text join the selection.
    /// </summary>
    public abstract class SelectionModeBase
    {
        protected SelectionModeBase(ITextSource textSource)
        {
            this.TextSource = textSource;
        }

        public ITextSource TextSource { get; private set; }

        public abstract object SelectedItem { get; }

        public abstract IList SelectedItems { get; }

        public abstract void AddToSelection(object item);

        public abstract void RemoveFromSelection(object item);

        /// <summary>
        /// The text typed to search with.
        /// </summary>
        public abstract string GetSearchText();

        /// <summary>
        /// The text in front of the search text (that of the items already chosen).
        /// </summary>
        public abstract string GetPreviousText();
    }

    /// <summary>
    /// One item is chosen; the whole text, less its appended (selected) part, is the search text.
    /// </summary>
    public class SingleSelectionMode : SelectionModeBase
    {
        private readonly List<object> selectedItems = new List<object>();

        public SingleSelectionMode(ITextSource textSource)
            : base(textSource)
        {
        }

        public override object SelectedItem
        {
            get { return this.selectedItems.Count > 0 ? this.selectedItems[0] : null; }
        }

        public override IList SelectedItems
        {
            get { return this.selectedItems; }
        }

        public override void AddToSelection(object item)
        {
            this.selectedItems.Clear();
            if (item != null)
            {
                this.selectedItems.Add(item);
            }
        }

        public override void RemoveFromSelection(object item)
        {
            this.selectedItems.Remove(item);
        }

        public override string GetSearchText()
        {
            string text = this.TextSource.Text ?? string.Empty;
            int start = Math.Min(this.TextSource.SelectionStart, text.Length);
            return text.Remove(start, Math.Min(this.TextSource.SelectionLength, text.Length - start));
        }

        public override string GetPreviousText()
        {
            return string.Empty;
        }
    }
}
