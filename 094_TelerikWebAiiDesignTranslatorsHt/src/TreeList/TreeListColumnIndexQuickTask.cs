using System;

using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    /// <summary>
    /// QuickTask descriptor, designed to return a column index verification descriptor from a RadTreeList column control element.
    /// </summary>
    public class TreeListColumnIndexQuickTask : RadControlQuickTask
    {
        int index;
        string name;

        /// <summary>
        /// Gets the display message.
        /// </summary>
        /// <value>The display message.</value>
        protected override string DisplayMessage
        {
            get { return string.Format("column '{0}' index is '{1}'.", this.name, this.index); }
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
            // Any result of base initialization is ignored and this always returns true, so the
            // task is offered whenever the element converts to a header cell.
            base.Initialize(currentElement, "TreeListColumn");

            TreeListHeaderCell col = this.ControlElement.As<TreeListHeaderCell>();
            // Header text can hold a literal "&nbsp;"; it is replaced with a space so the display
            // message reads normally.
            this.name = col.InnerText.Replace("&nbsp;", " ");
            this.index = col.ColumnIndex;

            return true;
        }

        /// <summary>
        /// Gets the quick task.
        /// </summary>
        /// <returns>An AutomationDescriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            // The index captured when the element was initialized becomes the expected value, so
            // the step asserts the column's position at recording time.
            return new TreeListColumnIndexVerificationDescriptor(base.ControlElement, index);
        }  
    }
}
