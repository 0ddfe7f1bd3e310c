namespace Telerik.Windows.Controls
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Represents the type that provides filtering related logic.
    /// </summary>
    public class ComboBoxFilteringBehavior
    {
        /// <summary>
        /// Set by each FindMatchingIndexes call and read by FindFullMatchIndex, so it only reflects
        /// the most recent search.
        /// </summary>
        private int fullMatchIndex;

        /// <summary>
        /// Gets the <see cref="RadComboBox"/> instance.
        /// </summary>
        protected internal RadComboBox ComboBox { get; internal set; }

        /// <summary>
        /// Gets the indexes of the items that matches the specified filtering string.
        /// </summary>
        /// <param name="text">The filtering string.</param>
        /// <returns>List of the matches indexes.</returns>
        public virtual List<int> FindMatchingIndexes(string text)
        {
            var queryResult = new List<int>();

            IList excludedItems = null ;
            // In a non-editable multi-select box the already selected items are left out of the
            // matches; an editable box searches every item.
            if (ComboBox.AllowMultipleSelection && !ComboBox.IsEditable)
            {
                excludedItems = ComboBox.SelectedItems;
            }

            // The returned index is kept for FindFullMatchIndex; the matches themselves are filled
            // into queryResult starting from item 0.
            this.fullMatchIndex = TextSearch.FindMatchingItems(this.ComboBox, text, ComboBox.TextSearchMode, 0, ref queryResult, excludedItems);

            return queryResult;
        }

        /// <summary>
        /// Gets the index of the item that should be selected.
        /// </summary>
        /// <param name="matchIndexes">The results from the last filtering operation.</param>
        /// <returns>The index of the item that should be selected.</returns>
        public virtual int FindFullMatchIndex(ReadOnlyCollection<int> matchIndexes)
        {
            // The stored index counts only when it is among the given matches; otherwise -1 means
            // nothing should be selected.
            if (matchIndexes.Contains(this.fullMatchIndex))
            {
                return this.fullMatchIndex;
            }

            return -1;
        }
    }
}
