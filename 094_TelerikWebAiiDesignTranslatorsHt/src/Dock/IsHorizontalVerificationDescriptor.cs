/*
 * Verifies whether a RadDockZone is horizontally oriented. ExtractData reads the zone's
 * IsHorizontal flag into the value store under "IsHorizontal". Verify then compares that stored
 * flag with the boolean that IsOrIsNot implies. A vertical zone is checked by choosing IsNot,
 * since the sentence always names horizontal. OnSentenceLoad proposes the expected choice from the
 * live zone, and ToCode emits code against the RadDockZone IsHorizontal property.
 */
using System;
using Telerik.WebAii.Design.Translators.Html.Common;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common;
using Telerik.WebAii.Design.Translators.Html.Properties;

namespace Telerik.WebAii.Design.Translators.Html.Dock
{
    [Serializable]
    [SentenceAttribute("RadDockZone orientation", "Verify RadDockZone orientation {IsOrIsNot} horizontal.")]
    [DataContract(Name = "IsHorizontalVerificationDescriptor")]
    public class IsHorizontalVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// Registers RadDockZone under ControlName as the target control type, as the parameterized
        /// constructor also does.
        /// </summary>
        public IsHorizontalVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadDockZone));
        }

        /// <summary>
        /// The isHorizontal argument becomes the expected state: true gives Is and false gives
        /// IsNot.
        /// </summary>
        public IsHorizontalVerificationDescriptor(Element dockZoneElement, bool isHorizontal)
            : base(dockZoneElement)
        {
            this.IsOrIsNot = isHorizontal ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadDockZone));
        }

        protected override string Description
        {
            get
            {
                // Extraction steps get a short noun phrase, other steps a full sentence; for
                // example, IsNot gives "orientation is not horizontal."
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "horizontal orientation state";
                }

                return string.Format("orientation {0} horizontal.", this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get
            {
                // The message reports an orientation failure without saying which orientation was
                // expected.
                return "RadDockZone: Orientation verification failed";
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new IsHorizontalQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Stores the zone's IsHorizontal flag. Verify reads this stored value, not the live
            // control.
            dataStore.Add("IsHorizontal", ControlElement.As<RadDockZone>().IsHorizontal);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool val = dataStore.GetValue<bool>("IsHorizontal");
            // Is expects a horizontal zone (true) and IsNot a non-horizontal one (false). For
            // example, a vertical zone under Is compares false with true and the comparison does
            // not match.
            bool compareVal = (this.IsOrIsNot == SimpleBooleanLogic.Is);
            return GenerateVerificationResult(val, compareVal);

        }

        public override void ToCode()
        {
            // Generated code reads the IsHorizontal property, the same one used at extraction.
            ToCode(typeof(RadDockZone), "IsHorizontal");
        }

        #region IExtendedParamEditorInfo Members

        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
        }

        public void OnSentenceLoad(Sentence context)
        {
            // Fills IsOrIsNot from the live zone only when a live descriptor exists and the
            // parameter is unset. For example, a vertical zone pre-selects IsNot.
            if (context.HasLiveDescriptor && !context.Params["IsOrIsNot"].IsSet)
            {
                RadDockZone dockZoneElement = ControlElement.As<RadDockZone>();
                context.Params["IsOrIsNot"].Value = dockZoneElement.IsHorizontal ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            }
        }

        #endregion

    }
}
