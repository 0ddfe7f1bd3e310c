/*
 * Defines a test step that verifies whether dragging is enabled on a RadDock. Recording passes the
 * captured EnableDrag value to the second constructor, which turns it into the IsOrIsNot
 * expectation. At playback ExtractData puts the live flag into the value store under "EnableDrag",
 * and Verify takes it out under the same key and compares it with the expectation. OnSentenceLoad
 * seeds the IsOrIsNot parameter from the live dock only when the parameter is still unset.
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
    [DataContract(Name = "EnableDragVerificationDescriptor")]
    [Sentence("drag enabled", "Verify RadDock's drag {IsOrIsNot}enabled.")]
    public class EnableDragVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        #region Constructors
        public EnableDragVerificationDescriptor()
            : base()
        {
            // Declares RadDock as the custom control type this step works on; both constructors do
            // this.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadDock));
        }

        public EnableDragVerificationDescriptor(Element dockElement, bool enableDrag)
            : base(dockElement)
        {
            // For example, enableDrag = false yields IsNot, and the step then passes only if
            // dragging is off.
            this.IsOrIsNot = enableDrag ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadDock));
        }
        #endregion

        #region Properties
        protected override string Description
        {
            get
            {
                // Extraction steps name the captured property; verification steps state the
                // expected outcome.
                if (this.StepType == AutomationDescriptorType.Extraction)
                    return "drag enabled state";
                else
                    return string.Format("drag {0} enabled.", this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get { return "RadDock: drag enabled verification failed"; }
        }

        #endregion

        #region Methods

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new EnableDragQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Stores the live flag under the same key that Verify reads.
            dataStore.Add("EnableDrag", this.ControlElement.As<RadDock>().EnableDrag);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool value = dataStore.GetValue<bool>("EnableDrag");
            // Turns the chosen IsOrIsNot into the boolean that the stored flag must equal.
            bool expectedValue = (this.IsOrIsNot == SimpleBooleanLogic.Is);

            return GenerateVerificationResult(value, expectedValue);
        }

        public override void ToCode()
        {
            ToCode(typeof(RadDock), "EnableDrag");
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
                // Keeps a choice the user already made and fills in only a missing one.
                if (!context.Params["IsOrIsNot"].IsSet)
                {
                    RadDock dock = this.ControlElement.As<RadDock>();
                    context.Params["IsOrIsNot"].Value = (dock.EnableDrag ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot);
                }
            }
        }

        #endregion
        #endregion

    }
}
