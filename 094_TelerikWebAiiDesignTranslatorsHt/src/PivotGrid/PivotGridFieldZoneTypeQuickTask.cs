/*
 * Reads a pivot grid field's zone type at initialization, shows it by enum name in a message and
 * creates a zone type verification step that expects that type. The field holds the enum default
 * until Initialize runs, so that call must come first.
 */
namespace Telerik.WebAii.Design.Translators.Html.PivotGrid
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    /// <summary>This control class is used to verify the ZoneType property of the RadPivotField control in the browser.</summary>
    public class PivotGridFieldZoneTypeQuickTask : RadControlQuickTask
    {
        #region Fields (1)

        private PivotGridFieldZoneType type;
        #endregion

        #region Properties (1)

        protected override string DisplayMessage
        {
            // Example output: "zone type is <name>." with the captured enum name, unquoted.
            get { return string.Format("zone type is {0}.", this.type.ToString()); }
        }
        #endregion

        #region Methods (2)

        // Public Methods (2) 

        public override bool Initialize( ArtOfTest.Common.ITargetElement currentElement )
        {
            base.Initialize(currentElement, "RadPivotField");

            PivotGridField field = ControlElement.As<PivotGridField>();
            // Snapshot used both for the message and as the descriptor's expected value.
            type = field.ZoneType;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new PivotGridFieldZoneTypeVerificationDescriptor(ControlElement, this.type);
        }
        #endregion Methods
    }
}
