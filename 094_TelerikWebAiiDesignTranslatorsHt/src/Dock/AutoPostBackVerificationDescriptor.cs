/*
 * Checks whether a RadDock's AutoPostBack flag matches an expected Is or IsNot choice. ExtractData
 * reads the live flag and stores it under the key "AutoPostBack". Verify reads that same key and
 * compares it with the boolean that IsOrIsNot implies, so the two key strings must stay identical.
 * OnSentenceLoad pre-fills the expected choice from the live dock, and ToCode emits code against
 * the RadDock AutoPostBack property.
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
    [SentenceAttribute("RadDock AutoPostBack", "Verify RadDock AutoPostBack{IsOrIsNot}on.")]
    [DataContract(Name = "AutoPostBackVerificationDescriptor")]
    public class AutoPostBackVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// Both constructors register RadDock under ControlName in TargetsCustomControlTypes, so
        /// the descriptor targets the same control type whichever constructor builds it.
        /// </summary>
        public AutoPostBackVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadDock));
        }

        /// <summary>
        /// Turns the observed flag into the expected one: true maps to Is and false to IsNot. A
        /// step recorded against a dock therefore passes against that same state.
        /// </summary>
        public AutoPostBackVerificationDescriptor(Element dockElement, bool autoPostBack)
            : base(dockElement)
        {
            this.IsOrIsNot = autoPostBack ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadDock));
        }

        protected override string Description
        {
            get
            {

                // Extraction steps get a short noun phrase, other steps a full sentence; for
                // example, IsNot gives "AutoPostBack is not on."
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "autopostback enabled stated";
                }

                return string.Format("AutoPostBack {0} on.", this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "RadDock: AutoPostBack verification failed";
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new AutoPostBackQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Wraps the element as a RadDock and stores its current flag, which Verify reads back
            // later under the same key.
            dataStore.Add("AutoPostBack", ControlElement.As<RadDock>().AutoPostBack);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool val = dataStore.GetValue<bool>("AutoPostBack");
            // The expected value is true only for Is. For example, with IsNot and a stored false,
            // both sides are false and the comparison matches.
            bool compareVal = (this.IsOrIsNot == SimpleBooleanLogic.Is);
            return GenerateVerificationResult(val, compareVal);

        }

        public override void ToCode()
        {
            ToCode(typeof(RadDock), "AutoPostBack");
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
            // Seeds IsOrIsNot only when a live descriptor exists and the user has not set it yet,
            // so an explicit choice is never overwritten. For example, a dock with AutoPostBack
            // true pre-selects Is.
            if (context.HasLiveDescriptor && !context.Params["IsOrIsNot"].IsSet)
            {
                RadDock dockElement = ControlElement.As<RadDock>();
                context.Params["IsOrIsNot"].Value = dockElement.AutoPostBack ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            }
        }

        #endregion

    }
}
