/*
 * Records typing into a Kendo input as a step with data-bound text and typing options. By default
 * Execute optionally clears the input and then simulates keystrokes with the given press and hold
 * times. With UseClientApi set, it instead assigns the control's InputValue property. ToCode emits
 * the same choice as code. While recording, InterceptTranslation merges consecutive typing steps
 * on one element into a single step.
 */
using System;
using System.CodeDom;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestStudio.Translators.KendoUI.Common;
using Telerik.TestingFramework.Controls.KendoUI;

namespace Telerik.TestStudio.Translators.KendoUI.Input
{
    [Serializable]
    [DataContract(Name = "KendoInputTypeAction")]
    public class KendoInputTypeAction : KendoUIAction, ArtOfTest.Common.Design.Extensibility.IInterceptTranslation
    {
        string inputValue;
        bool clearBeforeTyping;
        bool useClientApi;

        /// <summary>
        /// Per-key timings passed to TypeText; they start at 50, matching the DefaultValue
        /// attributes on KeyPressTime and KeyHoldTime.
        /// </summary>
        int keyPressTime = 50;
        int keyHoldTime = 50;


        /// <summary>
        /// Uses the base constructor that takes only the element, unlike the toggle actions, which
        /// also pass "KendoInput".
        /// </summary>
        public KendoInputTypeAction(Element input, string value) :
            base(input)
        {
            inputValue = value;
            TargetsCustomControlTypes.Add(ControlName, typeof(KendoInput));
        }

        public KendoInputTypeAction()
            : base()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(KendoInput));
        }

        /// <summary>
        /// Execute and ToCode read this through BindData and BindDataCode by the name "InputValue",
        /// rather than straight from the field.
        /// </summary>
        [DataDriven]
        [Category("Behavior")]
        [DataMember]
        [Description("Get or set the value of the input.")]
        public string InputValue
        {
            get
            {
                return inputValue;
            }
            set
            {

                inputValue = value;
                OnPropertyChanged("InputValue");
            }
        }

        /// <summary>
        /// Has no effect when UseClientApi is set, because that path assigns the value without
        /// clearing or typing.
        /// </summary>
        [PrimaryProperty]
        [DefaultValue(false)]
        [Description("When set, will clear the value before typing in the input.")]
        [DataMember]
        [Category("Behavior")]
        [RefreshProperties(RefreshProperties.All)]
        public bool ClearBeforeTyping
        {
            get
            {
                return clearBeforeTyping;
            }
            set
            {
                clearBeforeTyping = value;
                OnPropertyChanged("ClearBeforeTyping");
            }
        }

        [PrimaryProperty]
        [RefreshProperties(RefreshProperties.All)]
        [DataMember]
        [DefaultValue(50)]
        [Description("Determines the key press time for each key stroke.")]
        [Category("Behavior")]
        public int KeyPressTime
        {
            get
            {
                return keyPressTime;

            }
            set
            {
                keyPressTime = value;
                OnPropertyChanged("KeyPressTime");
            }
        }

        [PrimaryProperty]
        [Category("Behavior")]
        [DefaultValue(50)]
        [RefreshProperties(RefreshProperties.All)]
        [Description("Determines the key hold time for each key stroke.")]
        [DataMember]
        public int KeyHoldTime
        {
            get
            {
                return keyHoldTime;
            }
            set
            {
                keyHoldTime = value;
                OnPropertyChanged("KeyHoldTime");
            }
        }

        /// <summary>
        /// Takes precedence over ClearBeforeTyping and both key timings in Execute and ToCode.
        /// </summary>
        [PrimaryProperty]
        [DefaultValue(false)]
        [RefreshProperties(RefreshProperties.All)]
        [Category("Behavior")]
        [Description("Enables the use of the client-side set_value() method instead of simulating typing.")]
        [DataMember]
        public bool UseClientApi
        {
            get
            {
                return useClientApi;
            }
            set
            {
                useClientApi = value;
                OnPropertyChanged("UseClientApi");
            }
        }    

        protected override string Description
        {
            get
            {
                return string.Format("value '{0}' entered.", InputValue);
            }
        }

        public override void Execute(Browser browser)
        {
            KendoInput element = ControlElement.As<KendoInput>();

            if (UseClientApi)
            {
                element.InputValue = BindData<string>("InputValue");
            }
            else
            {
                // The order is Clear, then TypeText, and ToCode emits the calls in the same order.
                if (ClearBeforeTyping)
                {
                    element.Clear();
                }

                // KeyPressTime is read through the property and keyHoldTime through the field;
                // both return the same stored values.
                element.TypeText(BindData<string>("InputValue"), this.KeyPressTime, this.keyHoldTime);
            }
        }

        /// <summary>
        /// Follows Execute's branches, but KeyPressTime and KeyHoldTime are not part of the emitted
        /// TypeText call.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();

            if (UseClientApi)
            {
                SetProperty(this.ControlName, typeof(KendoInput), this.BindDataCode("InputValue"));
            }
            else
            {
                if (ClearBeforeTyping)
                {
                    InvokeMethod(this.ControlName, typeof(KendoInput), true, "Clear");
                }
                InvokeMethod(this.ControlName, typeof(KendoInput), true, "TypeText", this.BindDataCode("InputValue"));
            }
        }

        /// <summary>
        /// Called while recording. When the last step is typing on the same element, the new
        /// text is merged into it instead of adding a new step; for example "ab" followed by "c"
        /// becomes one step.
        /// </summary>
        public void InterceptTranslation(ArtOfTest.Common.Design.ProjectModel.AutomationStepList steps, AutomationDescriptor currentDescriptor, out bool stopTranslation)
        {
            // Only the most recent step can be merged into; an empty list gives null.
            var wrapper = steps.Count > 0 ? steps[steps.Count - 1] : null;

            // With no step yet, recording goes on as
            // usual.
            if (wrapper != null)
            {
                AutomationDescriptor previous = wrapper.AutoStep;

                // Merges only when AreSameIncludingElements finds the previous step equal to the
                // current one, elements included.
                if (AutomationDescriptor.AreSameIncludingElements(previous, currentDescriptor))
                {
                    KendoInputTypeAction prevDescriptor = previous as KendoInputTypeAction;

                    // The previous step's text becomes ConsolidateText of its old text and the new
                    // text, and the current descriptor is not kept.
                    prevDescriptor.InputValue =
                        AutomationDescriptor.ConsolidateText(prevDescriptor.InputValue, ((KendoInputTypeAction)currentDescriptor).InputValue);

                    // Setting stopTranslation to true keeps the current descriptor from being
                    // added as its own step.
                    stopTranslation = true;
                    return;
                }
            }

            // Every other case, such as no earlier step or a different element, lets the new step
            // be recorded.
            stopTranslation = false;
        }
    }
}
