/*
 * Defines a test step that verifies whether a RadDock is pinned. The recording-time constructor
 * turns a captured Pinned flag into an IsOrIsNot expectation. At playback ExtractData writes the
 * live flag to the value store under "Pinned", and Verify reads it under the same key and compares
 * it with the expectation. OnSentenceLoad fills in IsOrIsNot from the live dock when the sentence
 * has a live descriptor and the parameter is still unset.
 */
namespace Telerik.WebAii.Design.Translators.Html.Dock
{
    using System;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common.Design.ProjectModel;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract(Name = "PinnedVerificationDescriptor")]
    [Sentence("pinned", "Verify RadDock{IsOrIsNot}pinned.")]
    public class PinnedVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        #region Constructors
        public PinnedVerificationDescriptor()
            : base()
        {
            // Makes the step target RadDock through ControlName; both constructors register this.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadDock));
        }

        public PinnedVerificationDescriptor(Element dockElement, bool pinned)
            : base(dockElement)
        {
            // pinned = true becomes Is, so the step expects "is pinned."; false becomes IsNot.
            this.IsOrIsNot = pinned ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadDock));
        }
        #endregion

        #region Properties
        protected override string Description
        {
            get
            {
                // An extraction step reports the captured state instead of an expected one.
                if (this.StepType == AutomationDescriptorType.Extraction)
                    return "pinned state";
                else
                    return string.Format("{0} pinned.", this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get { return "RadDock: pinned verification failed"; }
        }
        #endregion

        #region Methods
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new PinnedQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The stored key must equal the one Verify reads, or the lookup there finds nothing
            // under that name.
            dataStore.Add("Pinned", this.ControlElement.As<RadDock>().Pinned);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool value = dataStore.GetValue<bool>("Pinned");
            // Is requires the live flag to be true and IsNot requires it to be false.
            bool expectedValue = (this.IsOrIsNot == SimpleBooleanLogic.Is);

            return GenerateVerificationResult(value, expectedValue);
        }

        public override void ToCode()
        {
            ToCode(typeof(RadDock), "Pinned");
        }

        #region IExtendedParamEditorInfo
        
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
        }

        public void OnSentenceLoad(Sentence context)
        {
            if (context.HasLiveDescriptor)
            {
                // Leaves a user's choice in place and derives a value from the page only when none
                // is set.
                if (!context.Params["IsOrIsNot"].IsSet)
                {
                    RadDock dock = this.ControlElement.As<RadDock>();
                    context.Params["IsOrIsNot"].Value = (dock.Pinned ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot);
                }
            }
        }
        #endregion

        #endregion
    }
}
