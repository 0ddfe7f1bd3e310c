/*
 * Checks whether a RadDock is closed, in the same two stages as its sibling descriptors.
 * ExtractData reads the live Closed flag into the value store under "Closed", and Verify later
 * compares that stored flag with the boolean implied by IsOrIsNot. OnSentenceLoad proposes the
 * expected choice from the live dock when a sentence opens. The quick task and generated code both
 * centre on the RadDock Closed property.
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
    [SentenceAttribute("closed", "Verify RadDock{IsOrIsNot}closed.")]
    [DataContract(Name = "ClosedVerificationDescriptor")]
    public class ClosedVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// Registers RadDock as the target control type under ControlName; the element-taking
        /// constructor repeats this after the base constructor runs.
        /// </summary>
        public ClosedVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadDock));
        }

        /// <summary>
        /// Records the current closed state as the expectation: closed true becomes Is and false
        /// becomes IsNot.
        /// </summary>
        public ClosedVerificationDescriptor(Element dockElement, bool closed)
            : base(dockElement)
        {
            this.IsOrIsNot = closed ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadDock));
        }

        protected override string Description
        {
            get
            {

                // Extraction steps get a short noun phrase, other steps a full sentence; for
                // example, IsNot gives "is not closed."
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "closed state";
                }

                return string.Format("{0} closed.", this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "RadDock: closed verification failed";
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ClosedQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key "Closed" is the contract with Verify; renaming it in only one place would
            // make Verify read a key that was never stored.
            dataStore.Add("Closed", ControlElement.As<RadDock>().Closed);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool val = dataStore.GetValue<bool>("Closed");
            // Is means the dock is expected closed (true) and IsNot means expected open (false).
            // For example, an open dock with IsNot compares false with false.
            bool compareVal = (this.IsOrIsNot == SimpleBooleanLogic.Is);
            return GenerateVerificationResult(val, compareVal);

        }

        public override void ToCode()
        {
            // Emits code against the RadDock Closed property, the same property ExtractData reads.
            ToCode(typeof(RadDock), "Closed");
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
            // Fills IsOrIsNot from the live dock only when a live descriptor exists and the
            // parameter is still unset, leaving a user's choice in place. For example, a closed
            // dock pre-selects Is.
            if (context.HasLiveDescriptor && !context.Params["IsOrIsNot"].IsSet)
            {
                RadDock dockElement = ControlElement.As<RadDock>();
                context.Params["IsOrIsNot"].Value = dockElement.Closed ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            }
        }

        #endregion
    }

}
