/*
 * View model for the grid search panel. Each change to SearchText reparses the text through the
 * static SearchTextParser, hands the resulting terms to a SearchFilterDescriptorsManager, and then
 * raises the property change.
 */
using System;
using System.Collections.Generic;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.GridView.SearchPanel
{
    public class SearchViewModel : Telerik.Windows.Controls.ViewModelBase
    {
        private string searchText;

        internal CompositeFilterDescriptorCollection FilterDescriptors { get; set; }

        internal IEnumerable<GridViewBoundColumnBase> Columns { get; set; }

        private SearchFilterDescriptorsManager filterDescriptorsManager;

        internal SearchFilterDescriptorsManager FilterDescriptorsManager
        {
            get
            {
                // The manager is created on first use from FilterDescriptors and Columns as they
                // are at that moment. Set both before the first SearchText change; reassigning
                // them later does not replace the manager.
                if (filterDescriptorsManager == null)
                {
                    filterDescriptorsManager = new SearchFilterDescriptorsManager(FilterDescriptors, Columns);

                }
                return filterDescriptorsManager;
            }
        }

        public string SearchText
        {
            get
            {
                return this.searchText;
            }
            set
            {
                // Setting the same text again triggers no parsing and no notification.
                if (this.searchText != value)
                {
                    this.searchText = value;
                    this.HandleSearchTextChanged(searchText);
                    this.OnPropertyChanged("SearchText");
                }
            }
        }

        private void HandleSearchTextChanged(string newSearchText)
        {
            SearchTextParser.Parse(newSearchText);
            FilterDescriptorsManager.UpdateFilterDescriptors(SearchTextParser.GetSearchValueInfos());
        }

        internal void ClearSearchText()
        {
            // An empty text parses to no terms, so the manager receives an empty list. If the text
            // is already empty, nothing happens.
            SearchText = String.Empty;
        }
    }
}
