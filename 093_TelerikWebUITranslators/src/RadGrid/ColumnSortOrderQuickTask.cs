/*
 * Offers a quick verification of a RadGrid column's sort order, starting from the header cell it
 * is opened on. Initialize must run first: it reads the header cell's SortOrder into the order
 * field. DisplayMessage and GetTask both read that field, so the message and the
 * ColumnSortOrderVerificationDescriptor describe the same captured value.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.Common;


namespace Telerik.Web.UI.Translators.RadGrid
{
    /// <summary>
    /// Column Sort Order Quick Task
    /// </summary>
    public class ColumnSortOrderQuickTask : RadControlQuickTask
    {
        #region Override Methods

        private GridColumnSortOrder order;
        /// <summary>
        /// Gets the quick verification message
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // None gets its own wording. Any other value is printed by its enum name inside
                // quotes.
                if (order != GridColumnSortOrder.None)
                {
                    return (string.Format("sort order is '{0}'.", order)); 
                }
                else
                {
                    return "column is not sorted."; 
                }
            }
        }
        /// <summary>
        /// Initializes the quick task
        /// </summary>
        /// <param name="currentElement"></param>
        /// <returns></returns>
        public override bool Initialize(Element currentElement)
        {
            // The element is registered under the RadGridColumn control name, the same name the
            // column state quick task uses.
            base.Initialize(currentElement, "RadGridColumn");

            RadGridHeaderCellHtmlControl item =
                currentElement.As<RadGridHeaderCellHtmlControl>();
            order = item.SortOrder;
            // Always true, so the task is offered for sorted and unsorted columns alike.
            return true;
        }
        /// <summary>
        /// Generates the verification after the Initialize method
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            return new ColumnSortOrderVerificationDescriptor(ControlElement, order);

        }

        #endregion
    }
}
