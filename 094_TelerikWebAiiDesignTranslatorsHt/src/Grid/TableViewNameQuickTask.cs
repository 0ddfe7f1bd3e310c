/*
 * Offers a check of a grid table's name. Initialize copies the table's Name, and DisplayMessage
 * quotes it. GetTask passes it to a TableViewNameVerificationDescriptor.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    public class TableViewNameQuickTask : RadControlQuickTask
    {
        string name;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("name is '{0}'.", name);
            }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadGridTable");

            GridTableView gridTableView = ControlElement.As<GridTableView>();
            name = gridTableView.Name;

            // Returns false for a null or empty name. The field still keeps that value, so
            // DisplayMessage would show it as ''.
            return !string.IsNullOrEmpty(name);
        }

        public override AutomationDescriptor GetTask() 
        {
            return new TableViewNameVerificationDescriptor(ControlElement, name);
        }
    }
}
