/*
 * Verifies whether a RadDock is collapsed. The live Collapsed flag is captured by ExtractData into
 * the value store under the key "Collapsed". Verify then reads that key and compares it with true
 * for Is or false for IsNot. When a sentence loads against a live dock, OnSentenceLoad proposes
 * the expected choice from the dock's current state, and ToCode emits code against the RadDock
 * Collapsed property.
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
    [DataContract(Name = "CollapsedVerificationDescriptor")]
    [SentenceAttribute("collapsed", "Verify RadDock{IsOrIsNot}collapsed.")]
    public class CollapsedVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// Registers RadDock as the custom target type under ControlName; both constructors do
        /// this, so either one yields a descriptor bound to docks.
        /// </summary>
        public CollapsedVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadDock));
        }

        /// <summary>
        /// The collapsed argument becomes the expected state: true maps to Is and false maps to
        /// IsNot.
        /// </summary>
        public CollapsedVerificationDescriptor(Element dockElement, bool collapsed)
            : base(dockElement)
        {
            this.IsOrIsNot = collapsed ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadDock));
        }

        protected override string Description
        {
            get
            {

                // Extraction steps get a short noun phrase, other steps a full sentence; for
                // example, Is gives "is collapsed."
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "collapsed state";
                }

                return string.Format("{0} collapsed.", this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "RadDock: collapsed verification failed";
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new CollapsedQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Captures the dock's Collapsed flag at extraction time. Verify works only from this
            // stored value, not from the live control.
            dataStore.Add("Collapsed", ControlElement.As<RadDock>().Collapsed);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool val = dataStore.GetValue<bool>("Collapsed");
            // Builds the expected boolean from IsOrIsNot. For example, a stored true with Is gives
            // true against true, while the same stored value with IsNot gives true against false.
            bool compareVal = (this.IsOrIsNot == SimpleBooleanLogic.Is);
            return GenerateVerificationResult(val, compareVal);

        }

        public override void ToCode()
        {
            // Generated code targets the RadDock Collapsed property, matching what ExtractData
            // reads.
            ToCode(typeof(RadDock), "Collapsed");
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
            // Pre-selects IsOrIsNot from the live dock only if a live descriptor is present and
            // the user has not already set the parameter. For example, an expanded dock
            // pre-selects IsNot.
            if (context.HasLiveDescriptor && !context.Params["IsOrIsNot"].IsSet)
            {
                RadDock dockElement = ControlElement.As<RadDock>();
                context.Params["IsOrIsNot"].Value = dockElement.Collapsed ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            }
        }

        #endregion

    }
}
