/*
 * Reads a pivot grid field's sort order, shows it in a message and creates a sort order
 * verification step expecting that order. Initialize reports false when the field has no sort
 * order (None), so the task is only offered as usable for sorted fields.
 */
namespace Telerik.WebAii.Design.Translators.Html.PivotGrid
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    /// <summary>This control class is used to verify the SortOrder property of the RadPivotField control in the browser.</summary>
    public class PivotGridFieldSortOrderQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Fields (1)

        private PivotGridFieldSortOrderType order;
        #endregion

        #region Properties (1)

        protected override string DisplayMessage
        {
            // The order is shown by its enum name, e.g. "sort order is <name>."
            get { return string.Format("sort order is {0}.", this.order.ToString()); }
        }
        #endregion

        #region Methods (2)

        // Public Methods (2) 

        public override bool Initialize( ArtOfTest.Common.ITargetElement currentElement )
        {
            base.Initialize(currentElement, "RadPivotField");

            PivotGridField field = ControlElement.As<PivotGridField>();
            // Stored even when it is None, so the fields are filled before the check below.
            order = field.SortOrder;

            // The only case that gives false is PivotGridFieldSortOrderType.None; every other
            // order gives true.
            return order != PivotGridFieldSortOrderType.None;
        }

        public override AutomationDescriptor GetTask()
        {
            return new PivotGridFieldSortOrderVerificationDescriptor(ControlElement, this.order);
        }
        #endregion Methods
    }
}
