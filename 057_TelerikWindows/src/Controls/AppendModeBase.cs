/*
 * Shared logic for modes that write the highlighted match into the text box. The typed part is
 * kept, and the rest of the match is appended and selected, so further typing replaces it. Before
 * each user edit the typed search text is captured. After the edit, or whenever the highlighted
 * item changes, the item's text is written back. Closing the drop-down clears the highlighted
 * item, and changing the search path rebuilds the retriever used to read item text.
 */
using System;
using System.Collections.Generic;
using Telerik.Windows.Controls.Primitives;

namespace Telerik.Windows.Controls
{
    internal class AppendModeBase : AutoCompleteModeBase
    {
        private IValueRetriever textRetriever;
        private string searchText = string.Empty;

        public AppendModeBase() : base()
        {
            this.DropDownClosed += this.OnDropDownClosed;
            this.TextSearchPathChanged += this.OnTextSearchPathChanged;
            this.HighlightedItemChanged += this.OnHighlightedItemChanged;
        }

        public override bool AddToSelection()
        {
            // Clearing the search text first makes the highlight reset caused by closing the
            // drop-down leave the text box unchanged, because nothing is written while the search
            // text is empty.
            this.searchText = string.Empty;
            return base.AddToSelection();
        }

        protected internal override void OnTextSourceTextChangedByUserInteraction()
        {
            // While deleting, nothing is appended, so Backspace does not re-complete the word, and
            // the highlight is reset to -1.
            if (this.HighlightedItem != null && !this.IsDeleting)
            {
                this.SetTextForHighlightedItem();
            }

            this.HighlightedIndex = this.IsDeleting ? -1 : this.HighlightedIndexInternal;
        }

        protected override void OnTextSourcePreviewTextChangedByUserInteraction()
        {
            // Runs before the edit is applied and captures the text that SetTextForHighlightedItem
            // later matches against item text.
            this.searchText = this.SelectionMode.GetSearchText();
        }

        protected override void HandleBackKey()
        {
            // Removes the selected, appended completion and puts the caret back where the
            // selection began. The base rule then decides whether the last selected item is
            // removed.
            var selectionStart = this.TextSource.SelectionStart;

            this.TextSource.Text = this.TextSource.Text.Remove(this.TextSource.SelectionStart, this.TextSource.SelectionLength);

            this.TextSource.SelectionStart = selectionStart;
            this.TextSource.SelectionLength = 0;

            base.HandleBackKey();
        }

        private void OnDropDownClosed(object sender, EventArgs e)
        {
            this.HighlightedItem = null;
        }

        private void OnTextSearchPathChanged(object sender, EventArgs e)
        {
            this.InitializeTextRetriver();
        }

        private void OnHighlightedItemChanged(object sender, EventArgs e)
        {
            this.SetTextForHighlightedItem();
        }

        private void InitializeTextRetriver()
        {
            this.textRetriever = new ValueRetriever(this.TextSearchPath, null);
        }

        private void SetTextForHighlightedItem()
        {
            var highlightedItemText = string.Empty;
            var previousText = this.SelectionMode.GetPreviousText();

            if (this.HighlightedItem != null)
            {
                highlightedItemText = this.textRetriever.GetValue(this.HighlightedItem).ToString();
            }
            else
            {
                highlightedItemText = this.searchText;
            }
            
            var hasSearchText = !string.IsNullOrEmpty(this.searchText);
            var mode = this.TextSearchMode == TextSearchMode.StartsWithCaseSensitive;
            if (hasSearchText)
            {
                // E.g. previous text "a; ", typed "ap", item "apple": the text becomes "a; apple",
                // the selection starts at 3+2=5, and its length is 5-2=3, which selects "ple".
                if (highlightedItemText.StartsWith(this.searchText, mode ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase))
                {
                    this.TextSource.Text = string.Format("{0}{1}", previousText, highlightedItemText);

                    if (this.HighlightedItem != null)
                    {
                        this.TextSource.SelectionStart = previousText.Length + this.searchText.Length;
                    }
                    else
                    {
                        // ListBox will try to highlight an item that is same as the one the user types and the selection will start when the search text ends
                        // but there will be no highlighted item. If he changes his mind and goes back with the Backspace key the selection start will be lost.
                        if (this.TextSource.SelectionStart == 0)
                        {
                            this.TextSource.SelectionStart = this.TextSource.Text.Length;
                        }
                    }

                    int selectionLength = highlightedItemText.Length - this.searchText.Length;
                    this.TextSource.SelectionLength = selectionLength >= 0 ? selectionLength : 0;
                }
            }
        }
    }
}
