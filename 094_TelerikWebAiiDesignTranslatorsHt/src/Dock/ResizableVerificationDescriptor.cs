/*
 * Defines a test step that checks whether a RadDock can be resized. A captured Resizable value
 * given to the second constructor becomes the IsOrIsNot expectation. When the step runs,
 * ExtractData saves the live flag under "Resizable", and Verify reads that entry and matches it
 * against the expectation. OnSentenceLoad presets IsOrIsNot from the live dock if a live
 * descriptor exists and the parameter has not been set yet.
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
    using System.ComponentModel;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract(Name = "ResizableVerificationDescriptor")]
    [Sentence("resizable", "Verify RadDock{IsOrIsNot}resizable.")]
    public class ResizableVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        #region Constructors

        public ResizableVerificationDescriptor()
            : base()
        {
            // Registers RadDock under ControlName as the control this step applies to.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadDock));
        }

        public ResizableVerificationDescriptor(Element dockElement, bool resizable)
            : base(dockElement)
        {
            // For example, a non-resizable dock gives IsNot, and playback then passes only if
            // resizing stays off.
            this.IsOrIsNot = resizable ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadDock));
        }
        #endregion

        #region Properties
        protected override string Description
        {
            get
            {
                // Extraction steps describe what is captured; other steps describe the expected
                // result.
                if (this.StepType == AutomationDescriptorType.Extraction)
                    return "resizable state";
                else
                    return string.Format("{0} resizable.", this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get { return "RadDock: resizable verification failed"; }
        }

        #endregion

        #region Methods

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ResizableQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Reads the property from the live element; the key is shared with Verify.
            dataStore.Add("Resizable", this.ControlElement.As<RadDock>().Resizable);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool value = dataStore.GetValue<bool>("Resizable");
            // Maps the IsOrIsNot choice to the boolean the stored flag has to equal.
            bool expectedValue = (this.IsOrIsNot == SimpleBooleanLogic.Is);

            return GenerateVerificationResult(value, expectedValue);
        }

        public override void ToCode()
        {
            ToCode(typeof(RadDock), "Resizable");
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
                // A parameter the user has already set is never overwritten.
                if (!context.Params["IsOrIsNot"].IsSet)
                {
                    RadDock dock = this.ControlElement.As<RadDock>();
                    context.Params["IsOrIsNot"].Value = (dock.Resizable ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot);
                }
            }
        }

        #endregion
        #endregion
    }
}
