/*
 * Offers a quick task for a grid header cell. Initialize binds the element as a RadGridColumn and
 * stores the column's UniqueName in a field. DisplayMessage then shows that same name, and GetTask
 * wraps it with the control element in a unique-name verification descriptor.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility;


namespace Telerik.Web.UI.Translators.RadGrid
{
    public class ColumnUniqueNameQuickTask : RadControlQuickTask
    {
        private string name;

        protected override string DisplayMessage
        {
            get { return string.Format("unique name is '{0}'.", name); }
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "RadGridColumn");
            RadGridHeaderCellHtmlControl grdc = currentElement.As<RadGridHeaderCellHtmlControl>();
            name = grdc.UniqueName;

            // Always returns true, unlike the cell-content task, so a task is produced even when
            // the name is empty.
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new ColumnUniqueNameVerificationDescriptor(ControlElement, name);
        }

    }
}
