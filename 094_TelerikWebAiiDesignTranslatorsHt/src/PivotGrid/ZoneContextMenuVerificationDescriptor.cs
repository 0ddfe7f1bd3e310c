/*
 * Defines a serializable step that checks whether the zone context menu is enabled on a pivot
 * grid, with the expected state kept as an IsOrIsNot value. ExtractData stores the live
 * EnableZoneContextMenu flag under "ZoneContextMenu", Verify converts IsOrIsNot to a boolean and
 * compares them, and OnSentenceLoad sets the IsOrIsNot sentence parameter from the live grid.
 * GetQuickTasks returns an empty array, so no quick task leads to this step.
 */
namespace Telerik.WebAii.Design.Translators.Html.PivotGrid
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;

    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design;
    using Telerik.WebAii.Design.Translators.Html.Common;

    /// <summary>This control class is used to verify the EnableZoneContextMenu property of the RadPivotGrid control in the browser.</summary>
    /// <remarks>EnableZoneContextMenu of this control can only be read with this action</remarks>
    [Serializable]
    [Sentence("ZoneContextMenu", "ZoneContextMenu {IsOrIsNot} enabled.")]
    [DataContract(Name = "ZoneContextMenuVerificationDescriptor")]
    public class ZoneContextMenuVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        #region Constructor(s)

        /// <summary>
        /// Turns the boolean into the Is or IsNot value that Description, Verify and the sentence
        /// use.
        /// </summary>
        public ZoneContextMenuVerificationDescriptor(Element pivotGrid, bool enabled)
            : base(pivotGrid)
        {
            // true maps to Is and false to IsNot; Verify converts it back to a boolean.
            this.IsOrIsNot = enabled ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;

            // Both constructors register RadPivotGrid under the control name so the element can be
            // converted to that type.
            base.TargetsCustomControlTypes.Add(ControlName, typeof(RadPivotGrid));
        }

        /// <summary>
        /// Leaves IsOrIsNot at the base class's starting value.
        /// </summary>
        public ZoneContextMenuVerificationDescriptor()
        {
            base.TargetsCustomControlTypes.Add(ControlName, typeof(RadPivotGrid));
        }
        #endregion

        #region Public Properties

        protected override string Description
        {
            get
            {
                // Every branch below replaces this initial value.
                string description = string.Empty;
                // Computed before the step type check, though only the non-extraction branch uses
                // it.
                string enumValue = this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not";

                // Extraction steps show a label without the expected state.
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    description = "ZoneContextMenu enabled state";
                }
                else
                {
                    // Example: Is gives "ZoneContextMenu is enabled."; IsNot gives
                    // "ZoneContextMenu is not enabled."
                    description = string.Format("ZoneContextMenu {0} enabled.", enumValue);
                }

                return description;
            }
        }

        protected override string FailureMessage
        {
            get
            {
                // A fixed message that reports neither the expected nor the actual state.
                return string.Format("RadPivotGrid: ZoneContextMenu enabled verification failed!");
            }
        }

        #endregion

        #region Public Override Methods

        public override IQuickTask[] GetQuickTasks()
        {
            // An empty array, so no quick task offers this step.
            return new IQuickTask[0];
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadPivotGrid control = this.ControlElement.As<RadPivotGrid>();
            // The key "ZoneContextMenu" must match the one read in Verify.
            dataStore.Add("ZoneContextMenu", control.EnableZoneContextMenu);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool currentValue = dataStore.GetValue<bool>("ZoneContextMenu");
            // Is means true is expected and IsNot means false; for example, Is with the menu off
            // gives current false against expected true.
            bool expectedValue = this.IsOrIsNot == SimpleBooleanLogic.Is;

            // The live value comes first and the expected value second.
            return this.GenerateVerificationResult(currentValue, expectedValue);
        }

        public override void ToCode()
        {
            // Code is generated against EnableZoneContextMenu, the same property ExtractData
            // reads.
            base.ToCode(typeof(RadPivotGrid), "EnableZoneContextMenu");
        }


        #endregion

        #region IExtendedParamEditorInfo Members

        /// <summary>
        /// Does nothing; the interface requires it.
        /// </summary>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        /// <summary>
        /// Does nothing when a sentence parameter changes.
        /// </summary>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
        }

        public void OnSentenceLoad(Sentence context)
        {
            RadPivotGrid control = this.ControlElement.As<RadPivotGrid>();
            // Sets the IsOrIsNot sentence parameter from the live grid, so a loaded sentence
            // starts from the menu's current state.
            context.Params["IsOrIsNot"].Value = control.EnableZoneContextMenu ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
        }

        #endregion
    }
}
