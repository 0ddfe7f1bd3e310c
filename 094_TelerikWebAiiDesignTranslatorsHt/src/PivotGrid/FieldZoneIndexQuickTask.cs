/*
 * Reads a pivot grid field's zone index at initialization, shows it in a message and creates a
 * PivotGridFieldZoneIndexVerificationDescriptor expecting that index. That descriptor's
 * GetQuickTasks returns a new instance of this class, so the task and the descriptor lead to each
 * other. The index is 0 until Initialize runs.
 */
namespace Telerik.WebAii.Design.Translators.Html.PivotGrid
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    /// <summary>This control class is used to verify the ZoneIndex property of the RadPivotField control in the browser.</summary>
    public class FieldZoneIndexQuickTask : RadControlQuickTask
    {
        #region Fields (1)

        private int index;
        #endregion

        #region Properties (1)

        protected override string DisplayMessage
        {
            get { return string.Format("zone index is '{0}'.", this.index); }
        }
        #endregion

        #region Methods (2)

        // Public Methods (2) 

        public override bool Initialize( ArtOfTest.Common.ITargetElement currentElement )
        {
            base.Initialize(currentElement, "RadPivotField");

            PivotGridField field = ControlElement.As<PivotGridField>();
            // Example: a field at zone index 1 stores 1, and the message reads "zone index is
            // '1'."
            index = field.ZoneIndex;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            // The descriptor's ZoneIndex property starts as this captured index and can be changed
            // there afterwards.
            return new PivotGridFieldZoneIndexVerificationDescriptor(ControlElement, this.index);
        }
        #endregion Methods
    }
}
