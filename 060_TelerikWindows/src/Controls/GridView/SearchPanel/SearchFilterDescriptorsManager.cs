/*
 * Keeps the grid's filter descriptor collection in step with the search values parsed from the
 * search text. Each value becomes a SearchFilterDescriptor. It is added straight to the collection
 * or, when its info is marked composite, to a main OR composite that itself sits in the
 * collection. Every added descriptor is also tracked in a private list. UpdateFilterDescriptors
 * compares the current SearchValueInfo list with the counts held by the static SearchTextParser,
 * then clears, rebuilds, adds, removes or updates in place. Batches of changes run between
 * SuspendNotifications and ResumeNotifications.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.GridView.SearchPanel
{
    internal class SearchFilterDescriptorsManager
    {
        /// <summary>
        /// Every descriptor this manager added, in creation order, wherever it sits. Position i
        /// here is used as the index of search value i in the in-place updates.
        /// </summary>
        private readonly List<SearchFilterDescriptor> searchFilterDescriptors = new List<SearchFilterDescriptor>();    
        /// <summary>
        /// Number of search values the descriptors were last built for, compared with the parser's
        /// current count.
        /// </summary>
        private int searchValuesCount;
        private CompositeFilterDescriptor mainFilterDescriptor;
        private IEnumerable<GridViewComboBoxColumn> comboBoxColumns;
    
        public CompositeFilterDescriptor MainFilterDescriptor
        {
            // Created on first read with the OR operator and added to the grid's collection at
            // once. Any read, including the checks in the move and remove logic, therefore puts an
            // empty composite in the collection if none is referenced.
            get
            {
                if (this.mainFilterDescriptor == null)
                {
                    this.mainFilterDescriptor = new CompositeFilterDescriptor() { LogicalOperator = FilterCompositionLogicalOperator.Or };
                    this.FilterDescriptors.Add(this.mainFilterDescriptor);
                }

                return this.mainFilterDescriptor;
            }
        }

        public CompositeFilterDescriptorCollection FilterDescriptors { get; set; }

        public IEnumerable<GridViewBoundColumnBase> Columns { get; set; }

        internal IEnumerable<GridViewComboBoxColumn> ComboboxColumns
        {
            get
            {
                // Cached on first read. The cached query stays bound to the Columns sequence of
                // that moment but still enumerates it lazily.
                if (this.comboBoxColumns == null)
                {
                    this.comboBoxColumns = this.Columns.OfType<GridViewComboBoxColumn>();
                }
                return this.comboBoxColumns;
            }
        }

        public SearchFilterDescriptorsManager(CompositeFilterDescriptorCollection filterDescriptors, IEnumerable<GridViewBoundColumnBase> columns)
        {
            this.FilterDescriptors = filterDescriptors;
            this.Columns = columns;
        }

        internal void UpdateFilterDescriptors(List<SearchValueInfo> searchValueInfos)
        {
            // An empty value list removes all search descriptors, clears the parser's saved
            // conversions and resets the count.
            if (ShouldClearFilterDescriptors(searchValueInfos))
            {
                this.ClearFilterDescriptors();

                SearchTextParser.ClearSearchValuesParsedToTypes();
                this.searchValuesCount = 0;

                return;
            }

            // With any visible column, every call rebuilds all descriptors from scratch. The
            // incremental path below runs only when no column is visible.
            bool anyVisibleColumns = this.Columns.Any(c => c.IsVisible);
            if (anyVisibleColumns)
            {
                this.ClearFilterDescriptors();

                var searchValueInfoCount = SearchTextParser.GetSearchValueInfoCount();
                this.CreateSearchFilterDescriptors(searchValueInfoCount, searchValueInfos);                
            }
            else
            {
                var currentSearchInfoCount = SearchTextParser.GetSearchValueInfoCount();
                if (currentSearchInfoCount != this.searchValuesCount)
                {
                    // With more values than before, only the missing descriptors are created,
                    // because CreateSearchFilterDescriptors starts from the current tracked count.
                    if (currentSearchInfoCount > this.searchValuesCount)
                    {
                        this.CreateSearchFilterDescriptors(currentSearchInfoCount, searchValueInfos);
                    }
                    else if (ShouldCreateNewDescriptor(searchValueInfos))
                    {
                        this.FilterDescriptors.SuspendNotifications();
                        this.ClearFilterDescriptors();
                        this.CreateSearchFilterDescriptors(currentSearchInfoCount, searchValueInfos);
                        this.FilterDescriptors.ResumeNotifications();
                    }
                    else
                    {
                        this.RemoveSearchFilterDescriptors(searchValueInfos);
                    }

                    // Stored after whichever branch ran, so the next call compares against this
                    // count.
                    this.searchValuesCount = currentSearchInfoCount;
                }
                else
                {
                    // With the same count, each tracked descriptor is updated from the parser's
                    // value at the same index, which relies on descriptor i matching value i.
                    for (int i = 0; i < this.searchValuesCount; i++)
                    {
                        this.UpdateSearchFilterDescriptor(this.searchFilterDescriptors[i], SearchTextParser.GetCurrentSearchValueInfo(i));
                    }
                }
            }
        }

        private static bool ShouldCreateNewDescriptor(List<SearchValueInfo> searchValueInfos)
        {
            var descriptorBackupFilterValues = searchValueInfos.Select(svi => svi.FilterValue);
            var currentSearchValueInfoFilterValues = searchValueInfos.Select(s => s.FilterValue);
            var filterValuesIntersection = descriptorBackupFilterValues.Intersect(currentSearchValueInfoFilterValues);

            return filterValuesIntersection.Count() != 0;
        }

        private static bool ShouldClearFilterDescriptors(List<SearchValueInfo> searchValueInfos)
        {
            return searchValueInfos.Count == 0;
        }

        private void ClearFilterDescriptors()
        {
            // Notifications stay suspended for the whole clear so listeners see a single change.
            this.FilterDescriptors.SuspendNotifications();
            // Reading MainFilterDescriptor recreates and adds the composite if it was null. The
            // RemoveRange below then removes it again, together with every SearchFilterDescriptor
            // in the collection.
            this.MainFilterDescriptor.FilterDescriptors.Clear();
            this.FilterDescriptors.RemoveRange(this.FilterDescriptors.Where(fd => ReferenceEquals(fd, this.MainFilterDescriptor) || fd is SearchFilterDescriptor));
            // Dropping the reference makes the next read build a fresh composite and add it to the
            // collection.
            this.InvalidateMainFilterDescriptor();
            this.searchFilterDescriptors.Clear();
            this.FilterDescriptors.ResumeNotifications();
        }

        private void InvalidateMainFilterDescriptor()
        {
            this.mainFilterDescriptor = null;
        }

        private void CreateSearchFilterDescriptors(int currentSearchInfoCount, List<SearchValueInfo> searchValueInfos)
        {
            for (int i = 0; i < currentSearchInfoCount; i++)
            {
                // The next Index looked for is the number of descriptors already tracked. For
                // example, with two tracked and a count of 3, the first pass adds the value with
                // Index 2. Later passes look for Index 3, find none and add nothing.
                var newFilterIndex = this.searchFilterDescriptors.Count;
                this.CreateSearchFilterDescriptor(searchValueInfos.FirstOrDefault(svi => svi.Index == newFilterIndex));
            }
        }

        private void CreateSearchFilterDescriptor(SearchValueInfo valueInfo)
        {
            // A missing value for that index adds nothing.
            if (valueInfo != null)
            {
                // When combo box columns exist, they get the first chance to map the typed text
                // back to an item value.
                if (this.ComboboxColumns.Count() > 0)
                {
                    this.HandleFilteringWhenComboboxColumnExists(valueInfo);
                }
                else
                {
                    this.CreateAndAddRegularSearchFilterDescriptor(valueInfo);
                }
            }
        }

        private void HandleFilteringWhenComboboxColumnExists(SearchValueInfo valueInfo)
        {
            bool itemFromAnyComboColumnApplies = false;
            foreach (GridViewComboBoxColumn column in this.ComboboxColumns)
            {
                object convertedValue = null;
                // Only combo columns in lightweight mode convert the text, using their lookup
                // converter and the grid's current item. Other combo columns leave the converted
                // value null.
                if (column.IsLightweightModeEnabled)
                {
                    var currentRow = column.DataControl.CurrentItem;
                    convertedValue = column.LookupValueConverter.ConvertBack(valueInfo.FilterValue, typeof(object), currentRow, null);
                }

                if (convertedValue != null)
                {
                    // One descriptor is added for each combo column that converts the text, so a
                    // single search value can add several tracked descriptors and shift the count
                    // used as the next index.
                    itemFromAnyComboColumnApplies = true;
                    this.CreateAndAddFilterDescriptorForComboboxColumn(valueInfo, convertedValue);
                }
            }

            // If no combo column converted the text, the raw text is searched as usual.
            if (!itemFromAnyComboColumnApplies)
            {
                this.CreateAndAddRegularSearchFilterDescriptor(valueInfo);
            }
        }

        private void CreateAndAddFilterDescriptorForComboboxColumn(SearchValueInfo valueInfo, object convertedValue)
        {
            // The descriptor still spans all columns and searches for the string form of the
            // converted value.
            var searchFilterDescriptor = new SearchFilterDescriptor(this.Columns, valueInfo.FilterOperatorType)
            {
                FilterValue = convertedValue.ToString()
            };

            this.AddFilterDescriptor(valueInfo, searchFilterDescriptor);
        }

        private void CreateAndAddRegularSearchFilterDescriptor(SearchValueInfo valueInfo)
        {
            var searchFilterDescriptor = new SearchFilterDescriptor(this.Columns, valueInfo.FilterOperatorType)
            {
                FilterValue = valueInfo.FilterValue
            };

            this.AddFilterDescriptor(valueInfo, searchFilterDescriptor);
        }

        private void AddFilterDescriptor(SearchValueInfo valueInfo, SearchFilterDescriptor searchFilterDescriptor)
        {
            // Composite values go inside the main OR composite; others go straight into the grid's
            // collection.
            if (valueInfo.IsComposite)
            {
                this.MainFilterDescriptor.FilterDescriptors.Add(searchFilterDescriptor);
            }
            else
            {
                this.FilterDescriptors.Add(searchFilterDescriptor);
            }

            // The descriptor is tracked in both cases so later clearing, removal and index-based
            // updates find it.
            this.searchFilterDescriptors.Add(searchFilterDescriptor);
        }

        private void RemoveSearchFilterDescriptors(List<SearchValueInfo> searchValueInfos)
        {
            // The list to remove is built first, so the tracked list is not changed while it is
            // being enumerated.
            var descriptorsToRemove = this.FindFilterDescriptorsToRemove(searchValueInfos);

            this.FilterDescriptors.SuspendNotifications();
            foreach (var filterDescriptor in descriptorsToRemove)
            {
                this.RemoveCurrentSearchFilterDescriptor(filterDescriptor);
            }
            this.FilterDescriptors.ResumeNotifications();
        }

        private List<SearchFilterDescriptor> FindFilterDescriptorsToRemove(List<SearchValueInfo> searchValueInfos)
        {
            var searchValuesFilterValues = searchValueInfos.Select(svi => svi.FilterValue);

            var searchFilterDescriptorsToRemove = new List<SearchFilterDescriptor>();

            foreach (var searchFilterDescriptor in this.searchFilterDescriptors)
            {
                // A descriptor is stale when its value equals none of the current values. For
                // example, with "a" and "b" tracked and current values ["a"], only "b" is removed.
                if (!searchValuesFilterValues.Contains(searchFilterDescriptor.FilterValue))
                {
                    searchFilterDescriptorsToRemove.Add(searchFilterDescriptor);
                }
            }
            return searchFilterDescriptorsToRemove;
        }

        private void RemoveCurrentSearchFilterDescriptor(SearchFilterDescriptor filterDescriptor)
        {
            // Untracked descriptors are ignored. A tracked one is removed from whichever container
            // holds it and then untracked.
            if (this.searchFilterDescriptors.Contains(filterDescriptor))
            {
                if (this.MainFilterDescriptor.FilterDescriptors.Contains(filterDescriptor))
                {
                    this.MainFilterDescriptor.FilterDescriptors.Remove(filterDescriptor);
                }
                else
                {
                    this.FilterDescriptors.Remove(filterDescriptor);
                }

                this.searchFilterDescriptors.Remove(filterDescriptor);
            }
        }

        private void UpdateSearchFilterDescriptor(SearchFilterDescriptor currentSearchFilterDescriptor, SearchValueInfo valueInfo)
        {
            if (currentSearchFilterDescriptor != null)
            {
                // A new value is reconverted for every column through the FilterValue setter.
                if (currentSearchFilterDescriptor.FilterValue != valueInfo.FilterValue)
                {
                    currentSearchFilterDescriptor.FilterValue = valueInfo.FilterValue;
                }

                // When the value's composite flag changed, the descriptor is rebuilt for the
                // value's operator type and moved between the grid's collection and the main
                // composite. It is added to the new container before being removed from the old
                // one.
                if (this.ShouldMoveDescriptorToComposite(currentSearchFilterDescriptor, valueInfo))
                {
                    currentSearchFilterDescriptor.UpdateCompositeFilterDescriptor(this.Columns, valueInfo.FilterOperatorType == FilterOpeatorType.Positive);
                    this.MainFilterDescriptor.FilterDescriptors.Add(currentSearchFilterDescriptor);
                    this.FilterDescriptors.Remove(currentSearchFilterDescriptor);
                }
                else if (this.ShouldMoveDescriptorToFilterDescriptors(currentSearchFilterDescriptor, valueInfo))
                {
                    currentSearchFilterDescriptor.UpdateCompositeFilterDescriptor(this.Columns, valueInfo.FilterOperatorType == FilterOpeatorType.Positive);
                    this.MainFilterDescriptor.FilterDescriptors.Remove(currentSearchFilterDescriptor);
                    this.FilterDescriptors.Add(currentSearchFilterDescriptor);
                }
            }
        }

        private bool ShouldMoveDescriptorToComposite(SearchFilterDescriptor currentSearchFilterDescriptor, SearchValueInfo valueInfo)
        {
            // True only when the value is now composite and the descriptor still sits directly in
            // the grid's collection rather than in the main composite.
            return valueInfo.IsComposite && !this.MainFilterDescriptor.FilterDescriptors.Contains(currentSearchFilterDescriptor) && this.FilterDescriptors.Contains(currentSearchFilterDescriptor);
        }

        private bool ShouldMoveDescriptorToFilterDescriptors(SearchFilterDescriptor currentSearchFilterDescriptor, SearchValueInfo valueInfo)
        {
            // True only when the value is no longer composite and the descriptor sits in the main
            // composite but not directly in the grid's collection.
            return !valueInfo.IsComposite && this.MainFilterDescriptor.FilterDescriptors.Contains(currentSearchFilterDescriptor) && !this.FilterDescriptors.Contains(currentSearchFilterDescriptor);
        }
    }
}
