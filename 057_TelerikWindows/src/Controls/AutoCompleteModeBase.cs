/*
 * Base state for autocomplete modes. It holds the highlighted index and item, the text source and
 * the selection mode, and turns key presses into selection, highlight moves and drop-down closing.
 * Setting SelectionMode also rebinds TextSource, whose user-edit and selection events are routed
 * to hooks that subclasses fill in. Changes are signalled through plain events, raised only when
 * the new value differs from the old. Dispose detaches the text source.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Telerik.Windows.Controls.Primitives;

namespace Telerik.Windows.Controls
{
	internal abstract class AutoCompleteModeBase : IDisposable
    {
        private ITextSource textSource;
        private SelectionModeBase selectionMode;
        private object highlightedItem;
        private string textSearchPath;
        /// <summary>
        /// Index that subclasses restore after a user edit when not deleting. Setting it raises no
        /// event.
        /// </summary>
        private int highlightedIndexInternal;
        private bool isDeleting;
        
        /// <summary>
        /// -1 means nothing is highlighted. Escape and CloseDropDown reset it to this value.
        /// </summary>
        private int highlightedIndex = -1;

        public AutoCompleteModeBase() { }

        public event EventHandler DropDownClosed;
        public event EventHandler HighlightedIndexChanged;
        public event EventHandler TextSearchPathChanged;
        public event EventHandler HighlightedItemChanged;

        public object HighlightedItem
        {
            get
            {
                return this.highlightedItem;
            }
            set
            {
                // Compared by reference, so assigning an equal but distinct object still raises
                // HighlightedItemChanged.
                if (this.HighlightedItem != value)
                {
                    this.highlightedItem = value;
                    this.OnHighlightedItemChanged();
                }
            }
        }

        /// <summary>
        /// Subclass highlight rules use this count as the bound for wrapping.
        /// </summary>
        public int ItemsCount { get; set; }

        public TextSearchMode TextSearchMode { get; set; }

        public int HighlightedIndex
        {
            get
            {
                return this.highlightedIndex;
            }
            set
            {
                if (this.HighlightedIndex != value)
                {
                    this.highlightedIndex = value;
                    this.OnHighlightedIndexChanged();
                }
            }
        }

        public int HighlightedIndexInternal
        {
            get
            {
                return this.highlightedIndexInternal;
            }
            set
            {
                if (this.HighlightedIndexInternal != value)
                {
                    this.highlightedIndexInternal = value;
                }
            }
        }

        public bool IsDeleting
        {
            get
            {
                return this.isDeleting;
            }
            set
            {
                if (this.IsDeleting != value)
                {
                    this.isDeleting = value;
                }
            }
        }

        public ITextSource TextSource
        {
            get
            {
                return this.textSource;
            }
            set
            {
                // Moves the three handlers from the old source to the new one. Assigning null only
                // detaches, which is what Dispose relies on.
                this.UnsubscribeFromTextSourceEvents();
                this.textSource = value;
                this.SubscribeToTextSourceEvents();
            }
        }

        private void UnsubscribeFromTextSourceEvents()
        {
            if (this.textSource != null)
            {
                this.textSource.PreviewTextChangedByUserInteraction -= this.OnTextSourcePreviewTextChangedByUserInteraction;
                this.textSource.TextChangedByUserInteraction -= this.OnTextSourceTextChangedByUserInteraction;
                this.textSource.SelectionChanged -= this.OnTextSourceSelectionChanged;
            }
        }

        private void SubscribeToTextSourceEvents()
        {
            if (this.textSource != null)
            {
                this.textSource.PreviewTextChangedByUserInteraction += this.OnTextSourcePreviewTextChangedByUserInteraction;
                this.textSource.TextChangedByUserInteraction += this.OnTextSourceTextChangedByUserInteraction;
                this.textSource.SelectionChanged += this.OnTextSourceSelectionChanged;
            }
        }

        public SelectionModeBase SelectionMode
        {
            get
            {
                return this.selectionMode;
            }
            set
            {
                if (this.selectionMode != value)
                {
                    this.selectionMode = value;
                    // Keeps TextSource pointing at the text source of the new selection mode.
                    this.TextSource = this.selectionMode.TextSource;
                }
            }
        }

        public string TextSearchPath
        {
            get 
            { 
                return this.textSearchPath; 
            }
            set 
            {
                if (this.textSearchPath != value)
                {
                    this.textSearchPath = value;
                    this.OnTextSearchPathChanged();
                }
            }
        }

        internal int PreviousTextSourceSelectionStart { get; set; }

        internal int PreviousTextSourceSelectionLength { get; set; }

        /// <summary>
        /// Opens when there are matches. With no matches it opens only if showNoResults is set,
        /// search text has been typed, and a single-selection mode has no selected item yet. E.g.
        /// ItemsCount 0, showNoResults true, search text "x" and multiple selection return true.
        /// </summary>
        public virtual bool ShouldOpenDropDown(bool showNoResults)
        {
            if (this.ItemsCount > 0)
            {
                return true;
            }

            if (!showNoResults || this.SelectionMode.TextSource == null 
                || string.IsNullOrEmpty(this.SelectionMode.GetSearchText()))
            {
                return false;
            }

            if (this.SelectionMode is SingleSelectionMode && this.SelectionMode.SelectedItem != null)
            {
                return false;
            }

            return true;
        }

        #region Handle Keys

        public void Dispose()
        {
            this.TextSource = null;
        }

        /// <summary>
        /// Returns whether the key was consumed. Enter and Tab count as consumed only when a
        /// highlighted item was added. Escape always clears the highlight but counts only if the
        /// drop-down was open. LineFeed, Clear, Right and all other keys are not consumed.
        /// </summary>
        public virtual bool HandleKeyDown(Key key, bool isDropDownOpen)
        {
            var keyHandled = false;
            switch (key)
            {
                case Key.Enter:
                    keyHandled = this.AddToSelection();
                    break;
                case Key.Tab:
                    keyHandled = this.AddToSelection();
                    break;
                case Key.Escape:
                    if (isDropDownOpen)
                    {
                        this.CloseDropDown();
                        keyHandled = true;
                    }
                    this.HighlightedIndex = -1;
                    break;
                case Key.Down:
                    this.HighlightNextItem();
                    keyHandled = true;
                    break;
                case Key.Up:
                    this.HighlightPreviousItem();
                    keyHandled = true;
                    break;
                case Key.Back:
                    this.HandleBackKey();
                    keyHandled = true;
                    break;
                case Key.LineFeed:
                    break;
                case Key.Clear:
                    break;
                case Key.Right:
                    break;
            }

            return keyHandled;
        }

        /// <summary>
        /// Closes the drop-down even when nothing is highlighted, which also resets
        /// HighlightedIndex to -1.
        /// </summary>
        public virtual bool AddToSelection()
        {
            bool addedToSelection = false;
            if (this.HighlightedItem != null)
            {
                this.SelectionMode.AddToSelection(this.HighlightedItem);
                addedToSelection = true;
            }

            this.CloseDropDown();

            return addedToSelection;
        }

        /// <summary>
        /// HandleBackKey decides from these saved values, so they need to be captured before the
        /// text changes.
        /// </summary>
        internal void SaveLastTextSelectionStartAndLength()
        {
            this.PreviousTextSourceSelectionStart = this.TextSource.SelectionStart;
            this.PreviousTextSourceSelectionLength = this.TextSource.SelectionLength;
        }

        #endregion

        protected virtual void OnTextSourceSelectionChanged()
        {
        }

        protected abstract void OnTextSourcePreviewTextChangedByUserInteraction();

        protected internal abstract void OnTextSourceTextChangedByUserInteraction();

        /// <summary>
        /// The default applies no bounds. Subclasses clamp or wrap the value against ItemsCount.
        /// </summary>
        protected virtual void HighlightIndex(int value)
        {
            this.HighlightedIndex = value;
        }

        protected virtual void HandleBackKey()
        {
            // Backspace removes the last selected item only when the caret was at position 0 with
            // nothing selected.
            if (this.PreviousTextSourceSelectionStart == 0 && this.PreviousTextSourceSelectionLength == 0
                && this.SelectionMode.SelectedItems != null)
            {
                // LastOrDefault yields null when no item is selected, and that null is passed on
                // to RemoveFromSelection.
                object itemToRemove = this.SelectionMode.SelectedItems.OfType<Object>().LastOrDefault();
                this.SelectionMode.RemoveFromSelection(itemToRemove);
            }
        }

        private void HighlightNextItem()
        {
            this.HighlightIndex(this.HighlightedIndex + 1);
        }

        private void HighlightPreviousItem()
        {
            this.HighlightIndex(this.HighlightedIndex - 1);
        }

        /// <summary>
        /// Listeners run before the index reset, so they still see the old HighlightedIndex.
        /// </summary>
        private void CloseDropDown()
        {
            if (this.DropDownClosed != null)
            {
                this.DropDownClosed(this, new EventArgs());
            }

            this.HighlightedIndex = -1;
        }

        private void OnHighlightedIndexChanged()
        {
            if (this.HighlightedIndexChanged != null)
            {
                this.HighlightedIndexChanged(this, EventArgs.Empty);
            }
        }

        private void OnHighlightedItemChanged()
        {
            if (this.HighlightedItemChanged != null)
            {
                this.HighlightedItemChanged(this, EventArgs.Empty);
            }
        }

        private void OnTextSourcePreviewTextChangedByUserInteraction(object sender, CancelEventArgs e)
        {
            this.OnTextSourcePreviewTextChangedByUserInteraction();
        }

        private void OnTextSourceSelectionChanged(object sender, EventArgs e)
        {
            this.OnTextSourceSelectionChanged();
        }

        private void OnTextSourceTextChangedByUserInteraction(object sender, TextChangedByUserInteractionEventArgs e)
        {
        }

        private void OnTextSearchPathChanged()
        {
            if (this.TextSearchPathChanged != null)
            {
                this.TextSearchPathChanged(this, EventArgs.Empty);
            }
        }
    }
}
