/*
 * Exposes the parts of a column filtering popup to UI automation. Each property looks up a named
 * template part, or a child of a given type, inside this control. SelectDistinctValues clicks the
 * list entries whose text matches the given values. The explicit IFilteringControl members forward
 * to the public ones, so callers holding either the interface or the class reach the same lookups.
 * Nothing is cached, so every read searches the current tree again.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;
using System;
using System.Collections.Generic;

namespace Telerik.WebAii.Controls.Xaml
{
    public class FilteringControl : Control, IFilteringControl
    {
        /// <summary>
        /// Gets the DistinctFilter <see cref="ArtOfTest.WebAii.Silverlight.UI.Panel" />.
        /// </summary>
        public StackPanel DistinctFilter
        {
            // The "PART_" names must match the part names in the control's template, and each
            // getter repeats the search on every access instead of keeping a reference.
            get { return this.Find.ByName<StackPanel>("PART_DistinctFilter"); }
        }

        /// <summary>
        /// Gets the SelectAllCheckBox <see cref="ArtOfTest.WebAii.Silverlight.UI.CheckBox" />.
        /// </summary>
        public CheckBox SelectAllCheckBox
        {
            get { return this.Find.ByName<CheckBox>("PART_SelectAllCheckBox"); }
        }

        /// <summary>
        /// Gets the CloseFilterButton <see cref="ArtOfTest.WebAii.Silverlight.UI.Button" />.
        /// </summary>
        public RadButton CloseFilterButton
        {
            get { return this.Find.ByName<RadButton>("PART_FilterCloseButton"); }
        }

        /// <summary>
        /// Gets the ApplyFilterButton <see cref="ArtOfTest.WebAii.Silverlight.UI.Button" />.
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.UI.Button ApplyFilterButton
        {
            get { return this.Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Button>("PART_ApplyFilterButton"); }
        }

        /// <summary>
        /// Gets the ClearFilterButton <see cref="ArtOfTest.WebAii.Silverlight.UI.Button" />.
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.UI.Button ClearFilterButton
        {
            get { return this.Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Button>("PART_ClearFilterButton"); }
        }

        /// <summary>
        /// Gets the Filter1ComboBox <see cref="ArtOfTest.WebAii.Silverlight.UI.ComboBox" />.
        /// </summary>
        public RadComboBox Filter1ComboBox
        {
            get { return this.Find.ByName<RadComboBox>("PART_Filter1ComboBox"); }
        }

        /// <summary>
        /// Gets the Filter2ComboBox <see cref="ArtOfTest.WebAii.Silverlight.UI.ComboBox" />.
        /// </summary>
        public RadComboBox Filter2ComboBox
        {
            get { return this.Find.ByName<RadComboBox>("PART_Filter2ComboBox"); }
        }

        /// <summary>
        /// Gets the LogicalOperatorsComboBox <see cref="ArtOfTest.WebAii.Silverlight.UI.ComboBox" />.
        /// </summary>
        public RadComboBox LogicalOperatorsComboBox
        {
            get { return this.Find.ByName<RadComboBox>("PART_LogicalOperatorsComboBox"); }
        }

        /// <summary>
        /// Gets the DistinctValuesList <see cref="ArtOfTest.WebAii.Silverlight.UI.ListBox" />.
        /// </summary>
        public ListBox DistinctValuesList
        {
            get { return this.Find.ByName<ListBox>("PART_DistinctValuesList"); }
        }

        /// <summary>
        /// Gets the StringFilterEditor.
        /// </summary>
        public StringFilterEditor StringFilterEditor
        {
            // Unlike the named parts, the editor is found by type, so the first StringFilterEditor
            // the search reaches is returned.
            get { return this.Find.ByType<StringFilterEditor>(); }
        }

        /// <summary>
        /// Makes the corresponding selections in the DistinctValuesList.
        /// </summary>
        public void SelectDistinctValues(IEnumerable<string> distinctValues)
        {           
            // The items are collected once, before the loop, so every requested value is matched
            // against the same set of ListBoxItems.
            var distinctValuesList = this.DistinctValuesList.Find.AllByType<ListBoxItem>();
            
            // Values are handled in the order given. An empty sequence clicks nothing, a null
            // sequence throws NullReferenceException at the foreach, and a value listed twice is
            // clicked twice.
            foreach (var dValue in distinctValues)
            {
                ListBoxItem distinctValue = null;
                foreach (var item in distinctValuesList)
                {
                    // The comparison is ordinal and case-sensitive, so "Apple" does not match an
                    // item whose text is "apple"; the first exact match wins.
                    if (item.Text == dValue)
                    {
                        distinctValue = item;
                        break;
                    }
                }
                if (distinctValue != null)
                {
                    distinctValue.User.Click();
                }
                else
                {
                    // Thrown on the first value that has no match, while items clicked for earlier
                    // values stay clicked. For example, with values "A", "X", "B" and no "X" item,
                    // A is clicked, B is not, and the exception propagates.
                    throw new ArgumentException("Invalid distinct value/s");
                }
            }
        }

        void IFilteringControl.SelectDistinctValues(IEnumerable<string> distinctValues)
        {
            this.SelectDistinctValues(distinctValues);
        }

        StackPanel IFilteringControl.DistinctFilter
        {
            get { return this.DistinctFilter; }
        }

        CheckBox IFilteringControl.SelectAllCheckBox
        {
            get { return this.SelectAllCheckBox; }
        }

        /// <summary>
        /// The public properties keep the concrete types, such as RadButton and RadComboBox, while
        /// the interface sees them as IRadButton and IRadComboBox.
        /// </summary>
        IRadButton IFilteringControl.CloseFilterButton
        {
            get { return this.CloseFilterButton; }
        }

        ArtOfTest.WebAii.Silverlight.UI.Button IFilteringControl.ApplyFilterButton
        {
            get { return this.ApplyFilterButton; }
        }

        ArtOfTest.WebAii.Silverlight.UI.Button IFilteringControl.ClearFilterButton
        {
            get { return this.ClearFilterButton; }
        }

        IRadComboBox IFilteringControl.Filter1ComboBox
        {
            get { return this.Filter1ComboBox; }
        }

        IRadComboBox IFilteringControl.Filter2ComboBox
        {
            get { return this.Filter2ComboBox; }
        }

        IRadComboBox IFilteringControl.LogicalOperatorsComboBox
        {
            get { return this.LogicalOperatorsComboBox; }
        }

        ArtOfTest.WebAii.Silverlight.UI.ListBox IFilteringControl.DistinctValuesList
        {
            get { return this.DistinctValuesList; }
        }

        IStringFilterEditor IFilteringControl.StringFilterEditor
        {
            get { return this.StringFilterEditor; }
        }
    }
}
