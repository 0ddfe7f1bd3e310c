/*
 * Offers a one-click check of a Kendo grid's sorting setting. Initialize reads the grid's Sortable
 * string and stores it, DisplayMessage shows it, and GetTask puts the same two fields into a
 * sortable verification descriptor. Initialize must run before the other members, because they
 * read only what it stores.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using Telerik.TestingFramework.Controls.KendoUI;
using Telerik.TestStudio.Translators.KendoUI.Common;

namespace Telerik.TestStudio.Translators.KendoUI.Grid
{
    public class GridSortableQuickTask : KendoUIQuickTask
    {

        bool value;
        string sortable;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("Grid sorting {0} set to '{1}' ", value ? "is" : "is not", this.sortable);
            }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            
            KendoGrid control = ControlElement.As<KendoGrid>();
            
            // The flag is fixed to true, so DisplayMessage always picks "is".
            this.value = true;
            this.sortable = control.Sortable;
          
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new KendoUIGridSortableVerificationDescriptor(ControlElement, value, sortable);
        }
    }
}
