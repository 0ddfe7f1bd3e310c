/*
 * Checks whether a RadDockZone has FitDocks on. ExtractData stores the live FitDocks flag under
 * "FitDocks", and Verify compares that stored flag with true for Is or false for IsNot.
 * OnSentenceLoad proposes the expected choice from the live zone when a sentence opens against a
 * live descriptor. ToCode emits code against the RadDockZone FitDocks property.
 */
using System;
using Telerik.WebAii.Design.Translators.Html.Common;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Html.Dock
{
    [Serializable]
    [SentenceAttribute("RadDockZone FitDocks", "Verify RadDockZone FitDocks {IsOrIsNot} on.")]
    [DataContract(Name = "FitDocksVerificationDescriptor")]
    public class FitDocksVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// Registers RadDockZone as the target type under ControlName; the other constructor does
        /// the same after the base constructor.
        /// </summary>
        public FitDocksVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadDockZone));
        }

        /// <summary>
        /// Records the zone's observed FitDocks flag as the expected state: true becomes Is and
        /// false becomes IsNot.
        /// </summary>
        public FitDocksVerificationDescriptor(Element dockZoneElement, bool fitDocks)
            : base(dockZoneElement)
        {
            this.IsOrIsNot = fitDocks ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadDockZone));
        }

        protected override string Description
        {
            get
            {

                // Extraction steps get a short noun phrase, other steps a full sentence; for
                // example, Is gives "FitDocks is on."
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "FitDocks enabled state";
                }

                return string.Format("FitDocks {0} on.", this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "RadDockZone: FitDocks verification failed";
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new FitDocksQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Stores the zone's FitDocks flag under "FitDocks". This key must match the one Verify
            // reads.
            dataStore.Add("FitDocks", ControlElement.As<RadDockZone>().FitDocks);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool val = dataStore.GetValue<bool>("FitDocks");
            // Is expects true and IsNot expects false. For example, a zone with FitDocks off
            // checked with IsNot compares false with false.
            bool compareVal = (this.IsOrIsNot == SimpleBooleanLogic.Is);
            return GenerateVerificationResult(val, compareVal);

        }

        public override void ToCode()
        {
            // Generated code targets the same FitDocks property that ExtractData reads.
            ToCode(typeof(RadDockZone), "FitDocks");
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
            // Seeds IsOrIsNot only for a live descriptor whose parameter is unset, so a user's
            // choice stays. For example, a zone with FitDocks on pre-selects Is.
            if (context.HasLiveDescriptor && !context.Params["IsOrIsNot"].IsSet)
            {
                RadDockZone dockZoneElement = ControlElement.As<RadDockZone>();
                context.Params["IsOrIsNot"].Value = dockZoneElement.FitDocks ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            }
        }

        #endregion
    }
}
