/*
 * Reads a pivot grid field's unique name at initialization, shows it in quotes and builds a unique
 * name verification step that expects the same string. Initialize is the only place the name is
 * set.
 */
namespace Telerik.WebAii.Design.Translators.Html.PivotGrid
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    /// <summary>This control class is used to verify the UniqueName property of the RadPivotField control in the browser.</summary>
    public class PivotGridFieldUniqueNameQuickTask : RadControlQuickTask
    {
        #region types (1)

        private string name;
        #endregion

        #region Properties (1)

        protected override string DisplayMessage
        {
            // A null name formats as an empty string, giving "unique name is ''."; "Sales" gives
            // "unique name is 'Sales'."
            get { return string.Format("unique name is '{0}'.", this.name); }
        }
        #endregion

        #region Methods (2)

        // Public Methods (2) 

        public override bool Initialize( ArtOfTest.Common.ITargetElement currentElement )
        {
            base.Initialize(currentElement, "RadPivotField");

            PivotGridField field = ControlElement.As<PivotGridField>();
            // Captured once; the descriptor created in GetTask takes this string as its expected
            // value.
            name = field.UniqueName;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new PivotGridFieldUniqueNameVerificationDescriptor(ControlElement, name);
        }
        #endregion Methods
    }
}
