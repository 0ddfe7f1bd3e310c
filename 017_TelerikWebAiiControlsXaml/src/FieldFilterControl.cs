/*
 * Wraps one field's filter control for UI automation and finds its named template parts each time
 * a property is read, so nothing is cached between calls. SelectFilterOperator uses the operators
 * list box property to find the item to click. The explicit interface members only forward to the
 * public ones.
 */
using System.Linq;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents the control that edits the filter operator and value of a single field.
    /// </summary>
    public class FieldFilterControl : ContentControl, IFieldFilterControl
    {
        /// <summary>
        /// Gets the FilterEditorContentControl.
        /// </summary>
        public ContentControl FilterEditorContentControl
        {
            get { return Find.ByName<ContentControl>("PART_FilterEditorContentControl"); }
        }

        /// <summary>
        /// Gets the FilterOperatorsDropDown.
        /// </summary>
        public RadDropDownButton FilterOperatorsDropDown
        {
            get
            {
                // Several buttons can share this name, so only the first whose parent Grid is
                // PART_MainGrid is returned, or null if none matches.
                return this.Find.AllByName<RadDropDownButton>("PART_DropDownButton")
                    .FirstOrDefault(b => b.Parent<Grid>().Name == "PART_MainGrid");
            }
        }

        /// <summary>
        /// Gets the FilterOperatorsListBox.
        /// </summary>
        public ListBox FilterOperatorsListBox
        {
            get
            {
                this.Refresh();
                var strategy = this.Find.Strategy;
                // The search strategy is switched so that a list box that is not visible gives
                // null, and the finally block restores the saved strategy even if the find throws.
                this.Find.Strategy = ArtOfTest.WebAii.Silverlight.FindStrategy.WhenNotVisibleReturnNull;
                try
                {
                    return this.Find.ByName<ListBox>("PART_FilterOperatorsListBox");
                }
                finally
                {
                    this.Find.Strategy = strategy;
                }
            }
        }

        /// <summary>
        /// Selects a filter operator by its text.
        /// </summary>
        /// <param name="filterOperator">The operator text.</param>
        public void SelectFilterOperator(string filterOperator)
        {
            // Item text must match exactly, and if several items match, the first one wins.
            var listBoxItem = FilterOperatorsListBox.Find.AllByType<ListBoxItem>().FirstOrDefault(lbi => lbi.Text == filterOperator);
            if (listBoxItem != null)
            {
                listBoxItem.User.Click();
            }
            else
            {
                // Thrown when no list item's text equals the requested operator.
                throw new System.ArgumentException("Invalid filter operator");
            }
        }

        void IFieldFilterControl.SelectFilterOperator(string filterOperator)
        {
            SelectFilterOperator(filterOperator);
        }

        ContentControl IFieldFilterControl.FilterEditorContentControl
        {
            get { return FilterEditorContentControl; }
        }

        /// <summary>
        /// The concrete RadDropDownButton is returned through the IRadDropDownButton interface
        /// type.
        /// </summary>
        IRadDropDownButton IFieldFilterControl.FilterOperatorsDropDown
        {
            get { return FilterOperatorsDropDown; }
        }

        ListBox IFieldFilterControl.FilterOperatorsListBox
        {
            get { return FilterOperatorsListBox; }
        }
    }
}
