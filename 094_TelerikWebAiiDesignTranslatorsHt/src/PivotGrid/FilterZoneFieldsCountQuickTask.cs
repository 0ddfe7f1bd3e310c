/*
 * Captures the field count of a pivot grid filter zone when the quick task is initialized, shows
 * it as "Fields count is 'n'." and passes the same number to a filter-zone count verification
 * step. The count stays 0 until Initialize has run, so that call comes first.
 */
namespace Telerik.WebAii.Design.Translators.Html.PivotGrid
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    /// <summary>This control class is used to verify the FieldsCount property of the RadPivotGridFilterZone control in the browser.</summary>
    public class FilterZoneFieldsCountQuickTask : RadControlQuickTask
    {
        #region Properties (1)

        private int count;
        protected override string DisplayMessage
        {
            get { return string.Format("Fields count is '{0}'.", this.count); }
        }
        #endregion

        #region Methods (2)

        // Public Methods (2) 

        public override bool Initialize( ArtOfTest.Common.ITargetElement currentElement )
        {
            base.Initialize(currentElement, "RadPivotGridFilterZone");
            PivotGridFilterZone zone = ControlElement.As<PivotGridFilterZone>();
            // Read once; later changes to the zone are not reflected in this field, which both the
            // message and the step use.
            count = zone.FieldsCount;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            // The step is built from the stored count rather than a fresh read of the zone.
            return new FilterZoneFieldsCountVerificationDescriptor(ControlElement, this.count);
        }
        #endregion Methods
    }
}
