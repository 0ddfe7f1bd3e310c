/*
 * Defines a recorded test step that checks whether a RadDock's EnableAnimation flag is on or off.
 * The two-argument constructor presets the expected state from a value captured while recording,
 * and both constructors register RadDock as the target type. At run time ExtractData stores the
 * live flag under "EnableAnimation", and Verify reads it back under the same key and compares it
 * with the expected state, so the two key strings must match. When a sentence loads,
 * OnSentenceLoad fills an unset IsOrIsNot parameter from the live dock.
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
    [DataContract(Name = "EnableAnimationVerificationDescriptor")]
    [Sentence("animation", "Verify RadDock animation{IsOrIsNot}on.")]
    public class EnableAnimationVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        #region Constructors
        public EnableAnimationVerificationDescriptor()
            : base()
        {
            // Registers RadDock under ControlName so the step targets that control type.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadDock));
        }

        public EnableAnimationVerificationDescriptor(Element dockElement, bool enableAnimation)
            : base(dockElement)
        {
            // true maps to Is and false to IsNot. For example, a dock with animation on gives a
            // step that expects "animation is enabled."
            this.IsOrIsNot = enableAnimation ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadDock));
        }
        #endregion

        #region Properties
        protected override string Description
        {
            get
            {
                // An extraction step describes the value it captures rather than an expected
                // state.
                if (this.StepType == AutomationDescriptorType.Extraction)
                    return "animation enabled state";
                else
                    return string.Format("animation {0} enabled.", this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get { return "RadDock: EnableAnimation verification failed"; }
        }

        #endregion

        #region Methods

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new EnableAnimationQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Reads the flag from the live element; the key must match the one Verify reads.
            dataStore.Add("EnableAnimation", this.ControlElement.As<RadDock>().EnableAnimation);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool value = dataStore.GetValue<bool>("EnableAnimation");
            // Is means the flag must be true and IsNot means it must be false, so a false flag
            // passes only under IsNot.
            bool expectedValue = (this.IsOrIsNot == SimpleBooleanLogic.Is);

            return GenerateVerificationResult(value, expectedValue);
        }

        public override void ToCode()
        {
            ToCode(typeof(RadDock), "EnableAnimation");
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
            // The dock can be read only when a live descriptor exists, and a value the user has
            // already set is left as it is.
            if (context.HasLiveDescriptor)
            {
                if (!context.Params["IsOrIsNot"].IsSet)
                {
                    RadDock dock = this.ControlElement.As<RadDock>();
                    context.Params["IsOrIsNot"].Value = (dock.EnableAnimation ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot);
                }
            }
        }

        #endregion

        #endregion

    }
}
