using System;

using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    /// <summary>
    /// QuickTask descriptor, designed to return a column order verification descriptor from a RadTreeList column control element.
    /// </summary>
    public class TreeListColumnSortOrderQuickTask : RadControlQuickTask
    {
        TreeListColumnSortOrderType order;
        string name;

        /// <summary>
        /// Gets the display message.
        /// </summary>
        /// <value>The display message.</value>
        protected override string DisplayMessage
        {
            get
            {
                // None means unsorted and gets its own wording, instead of showing "sort order ...
                // is 'None'".
                if (this.order != TreeListColumnSortOrderType.None)
                {
                    return string.Format("sort order for column '{0}' is '{1}'.", this.name, this.order);
                }
                else
                {
                    return string.Format("column '{0}' is not sorted.", this.name);
                }
            }
        }

        /// <summary>
        /// Initializes the specified control element.
        /// </summary>
        /// <param name="currentElement">The control element.</param>
        /// <returns>
        /// Returns true if properly initialized; otherwise false.
        /// </returns>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement, "TreeListColumn");

            TreeListHeaderCell col = this.ControlElement.As<TreeListHeaderCell>();
            // Captured once at initialization; later sorting on the page does not change what
            // GetTask records.
            this.order = col.SortOrder;
            this.name = col.InnerText.Replace("&nbsp;", " ");

            return true;
        }

        /// <summary>
        /// Gets the quick task.
        /// </summary>
        /// <returns>An AutomationDescriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            // The recorded order, including None, becomes the expected value of the new
            // verification.
            return new TreeListColumnSortOrderVerificationDescriptor(base.ControlElement, order);
        }
    }
}
