/*
 * Defines a test step that checks whether a RadInput is or is not in one boolean state, picked by
 * State from enabled, empty, read-only, valid, focused and single-input rendering. ExtractData
 * reads the RadInput property that matches State and stores it under "State". Verify compares that
 * boolean with the expectation taken from IsOrIsNot. The sentence hooks keep the two parameters in
 * step with the page: loading a sentence pushes State into it, and choosing a new State while a
 * control is live presets IsOrIsNot to what the control currently shows. ToCode relies on each
 * State name also being a RadInput property name.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.Input
{
    /// <summary>
    /// This custom descriptor provides state verification operations for a 
    /// RadInput control.
    /// </summary>
    [SentenceAttribute("Input State", "Control{IsOrIsNot}{State}")]
    [Serializable()]
    [DataContract(Name = "InputStateVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadInput")]
    public class InputStateVerificationDescriptor : IsOrIsNotVerificationDescriptor,
    IExtendedParamEditorInfo
    {
        /// <summary>
        /// Selects which boolean property of RadInput is read; ExtractData, ToCode, Description and
        /// FailureMessage all depend on it.
        /// </summary>
        private InputState state;


        public InputStateVerificationDescriptor(Element input, InputState state, bool value)
            : base(input)
        {

            this.state = state;
            // True maps to Is and false maps to IsNot, so the expectation that Verify uses later
            // equals the value passed here.
            this.IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadInput));
        }

        public InputStateVerificationDescriptor()
        {
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadInput));
        }

        #region Properties

        [DataMember(Name = "State")]
        [Category("Behavior"), Description("The state of the RadInput control to verify.")]
        [SentenceParam("state?", IsExtractedValue = true)]
        public InputState State
        {
            get
            {
                return this.state;
            }
            set
            {
                this.state = value;
                this.OnPropertyChanged("State");
            }
        }
        #endregion

        protected override string Description
        {
            get
            {
                // An extraction step has no expectation, so the text only names the state.
                if (this.StepType == AutomationDescriptorType.Extraction)
                    return "input state";
                // Every "Is" is removed from the enum name. For example, IsReadOnly with IsNot
                // reads input is not 'ReadOnly'., while Enabled is left as Enabled.
                return string.Format("input {0} '{1}'.",
                    this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not",
                    this.State.ToString().Replace("Is", string.Empty));
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("{0}: '{1}' state verification failed!", "RadInput", this.State);
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            // Quick tasks cover enabled, empty, read-only and valid; focused and single-input
            // rendering get none here.
            IQuickTask[] tasks = { 
                new EnabledQuickTask(),
                new EmptyQuickTask(),
                new ReadOnlyQuickTask(),
                new IsValidQuickTask(),
            };
            return tasks;
        }
        #region Access methods

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadInput target = this.ControlElement.As<RadInput>();
            // Each case reads the RadInput property that matches the enum member; a State outside
            // these six cases stores nothing under "State".
            switch (this.State)
            {
                case InputState.Enabled:
                    dataStore.Add("State", target.Enabled);
                    break;
                case InputState.IsEmpty:
                    dataStore.Add("State", target.IsEmpty);
                    break;
                case InputState.IsReadOnly:
                    dataStore.Add("State", target.IsReadOnly);
                    break;
                case InputState.IsValid:
                    dataStore.Add("State", target.IsValid);
                    break;
                case InputState.IsFocused:
                    dataStore.Add("State", target.IsFocused);
                    break;
                case InputState.SingleInputRendering:
                    dataStore.Add("State", target.SingleInputRendering);
                    break;
            }
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expectation is true for Is and false for IsNot; the actual value is the boolean
            // that ExtractData stored for the chosen state.
            bool targetValue = this.IsOrIsNot == SimpleBooleanLogic.Is;
            bool actualValue = dataStore.GetValue<bool>("State");

            return GenerateVerificationResult(actualValue, targetValue);
        }

        public override void ToCode()
        {
            // The enum name is used directly as the property name, so each InputState member must
            // share its name with a RadInput property for the generated code to point at the right
            // member.
            this.ToCode(typeof(RadInput), this.State.ToString());
        }

        #region Extended Editor Info
        /// <summary>
        /// No extra editor suggestions are supplied for this step.
        /// </summary>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        { }
        #endregion

        public void OnParameterChanged(SentenceParam param, ArtOfTest.Common.Design.Extensibility.Sentence context)
        {
            // Reacts only to edits of the State parameter while a live control is attached; edits
            // to other parameters, and sentences without a live control, leave IsOrIsNot alone.
            if (context.HasLiveDescriptor == true && param.Property.Name == "State")
            {
                RadInput target = this.ControlElement.As<RadInput>();
                // Presets IsOrIsNot to the control's current reading of the newly chosen state, so
                // the default sentence describes what the page shows at that moment.
                switch ((InputState)param.Value)
                {
                    case InputState.Enabled:
                        context.Params["IsOrIsNot"].Value = 
                            target.Enabled ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
                        break;
                    case InputState.IsEmpty:
                        context.Params["IsOrIsNot"].Value = 
                            target.IsEmpty ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
                        break;
                    case InputState.IsReadOnly:
                        context.Params["IsOrIsNot"].Value =
                            target.IsReadOnly ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
                        break;
                    case InputState.IsValid:
                        context.Params["IsOrIsNot"].Value =
                            target.IsValid ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
                        break;
                    case InputState.IsFocused:
                        context.Params["IsOrIsNot"].Value =
                            target.IsFocused ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
                        break;
                    case InputState.SingleInputRendering:
                        context.Params["IsOrIsNot"].Value =
                            target.SingleInputRendering ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
                        break;
                }
            }
        }

        public void OnSentenceLoad(ArtOfTest.Common.Design.Extensibility.Sentence context)
        {
            // Copies the stored State into the sentence on every load, whether or not a live
            // control is attached.
            context.Params["State"].Value = this.State;
        }
        #endregion
    }
}
