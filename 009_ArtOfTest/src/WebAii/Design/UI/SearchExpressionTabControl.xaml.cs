/*
 * A tab page lists the find clauses of one search type and binds to itself. Values builds new list
 * items from the dictionary on every read. HasValue selects the first item and shows the page only
 * when clauses exist. SelectedFindClause recovers the clause from the selected item's Tag.
 */
using System.Collections.Generic;
using System.Windows;
using ArtOfTest.Common;

namespace ArtOfTest.WebAii.Design.UI
{
    public partial class SearchExpressionTabControl
    {
        /// <summary>
        /// Set only by the two-argument constructor; only the dictionary's values are used, never
        /// its keys.
        /// </summary>
        private readonly Dictionary<string, FindClause> _clauses;

        public SearchExpressionTabControl()
        {
            InitializeComponent();
        }

        public SearchExpressionTabControl(string searchType, Dictionary<string, FindClause> values)
            : this()
        {
            DataContext = this;
            _clauses = values;
            Title = searchType;
            // The list gets its own snapshot of items, and each later read of Values returns new
            // item objects.
            FindClauses.ItemsSource = Values;
        }

        public string Title { get; set; }

        public List<SearchExpressionListBoxItem> Values
        {
            get
            {
                var boxItems = new List<SearchExpressionListBoxItem>();
                foreach (FindClause fc in _clauses.Values)
                {
                    boxItems.Add(new SearchExpressionListBoxItem(fc));
                }
                return boxItems;
            }
        }

        public Visibility HasValue
        {
            get
            {
                if (Values.Count > 0)
                {
                    // Reading HasValue also selects the first clause as a side effect.
                    FindClauses.SelectedIndex = 0;
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        public FindClause SelectedFindClause
        {
            get
            {
                if (FindClauses.SelectedItem == null)
                    return null;
                // Returns null if no item is selected, or if the Tag is not a FindClause.
                return ((SearchExpressionListBoxItem) FindClauses.SelectedItem).Tag as FindClause;
            }
        }
    }
}
