/*
 * Defines recorded actions for Telerik input controls: entering a value, clicking a numeric spin
 * button, and clicking a text box's built-in button. Each action captures what it needs when built
 * from live elements, replays it in Execute through a control wrapper, and writes equivalent code
 * in ToCode after the base code. SetInputValueAction also intercepts translation: when the last
 * step matches the new one, it folds the new text into that step and reports stopTranslation as
 * true.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common;

using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.Design.UI;

namespace Telerik.WebAii.Design.Translators.Html.Input
{
    /// <summary>
    /// Records text entered into an input; IsInputManager decides which control wrapper the replay
    /// uses.
    /// </summary>
    [DataContract(Name = "SetInputValueAction", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadInput")]
    [Serializable]
    public class SetInputValueAction : RadControlAction, ArtOfTest.Common.Design.Extensibility.IInterceptTranslation
    {
        #region Private fields

        private string inputValue;
        /// <summary>
        /// false means a plain RadInput; true means a text box extended by RadInputManager.
        /// </summary>
        private bool isInputManager;

        #endregion


        #region Public properties

        [Description("Get or set the value of the input.")]
        [Category("Behavior")]
        [DataDriven]
        [DataMember]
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

        [DataMember]
        [Description("Whether the texbox is extended by RadInputManager.")]
        [Category("Behavior")]
        [DataDriven]
        public bool IsInputManager
        {
            get
            {
                return isInputManager;
            }
            set
            {
                isInputManager = value;
                OnPropertyChanged("IsInputManager");
            }
        }


        protected override string Description
        {
            get
            {
                // For a value of abc this reads value 'abc' entered.
                return string.Format("value '{0}' entered.", this.InputValue);
            }
        }

        #endregion

        #region .ctor

        /// <summary>
        /// Registers RadInput as the custom control type for ControlName whichever wrapper the flag
        /// selects.
        /// </summary>
        public SetInputValueAction(Element input, string value, bool isInputManager)
            : base(input)
        {
            inputValue = value;
            this.isInputManager = isInputManager;

            TargetsCustomControlTypes.Add(ControlName, typeof(RadInput));
        }

        public SetInputValueAction()
        {
        }


        #endregion


        #region Overriden Methods
        /// <summary>
        /// Both branches take the value from BindData for InputValue, not from the field directly.
        /// Only the wrapper type, RadInput or RadInputManagerTextBox, differs between them.
        /// </summary>
        public override void Execute(Browser browser)
        {
            if (!IsInputManager)
            {
                RadInput textbox = ControlElement.As<RadInput>();
                textbox.InputValue = BindData<string>("InputValue");
            }
            else
            {
                RadInputManagerTextBox textbox = ControlElement.As<RadInputManagerTextBox>();
                textbox.InputValue = BindData<string>("InputValue");
            }
        }

        /// <summary>
        /// The generated code always sets the value through the RadInput type, using the bound
        /// InputValue expression.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();

            this.SetProperty(ControlName, typeof(RadInput), BindDataCode("InputValue"));
        }

        #endregion

        #region IInterceptTranslation Members

        /// <summary>
        /// Only the last step in the list is examined. If its descriptor matches currentDescriptor,
        /// elements included, the two texts are joined with ConsolidateText, the result replaces
        /// the earlier step's InputValue, and stopTranslation becomes true. Otherwise
        /// stopTranslation is false.
        /// </summary>
        public void InterceptTranslation(ArtOfTest.Common.Design.ProjectModel.AutomationStepList steps, AutomationDescriptor currentDescriptor, out bool stopTranslation)
        {
            var currentStep = steps.Count > 0 ? steps[steps.Count - 1] : null;

            if (currentStep != null)
            {
                AutomationDescriptor prevAutoStep = currentStep.AutoStep;

                if (AutomationDescriptor.AreSameIncludingElements(prevAutoStep, currentDescriptor))
                {
                    SetInputValueAction prevStep = prevAutoStep as SetInputValueAction;
                    // The earlier text is passed first and the new text second. currentDescriptor
                    // is cast straight to SetInputValueAction.
                    prevStep.InputValue = ConsolidateText(prevStep.InputValue, ((SetInputValueAction)currentDescriptor).InputValue);
                    stopTranslation = true;
                }
                else
                {
                    stopTranslation = false;
                }
            }
            else
            {
                // With no step yet, translation goes on as usual.
                stopTranslation = false;
            }
        }

        #endregion
    }

    /// <summary>
    /// Records a click on the up or down spin button of a RadNumericTextBox, under the fixed
    /// control name RadNumericTextBox.
    /// </summary>
    [DataContract(Name = "NumericSpinAction", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadInput")]
    [Serializable]
    public class NumericSpinAction : RadControlAction
    {
        #region Private fields

        private SpinButtonType spinType;

        #endregion


        #region Public properties

        [DataMember]
        [Category("Behavior")]
        [PrimaryProperty]
        [Description("The button type, either 'Up' or 'Down' spin button.")]
        public SpinButtonType SpinButtonType
        {
            get
            {
                return spinType;
            }
            set
            {
                spinType = value;
                OnPropertyChanged("SpinButtonType");
            }
        }


        protected override string Description
        {
            get
            {
                return string.Format("Spin button click -> '{0}'", this.SpinButtonType.ToString());
            }
        }

        #endregion

        #region .ctor

        public NumericSpinAction(Element input, Element spinButton)
            : base("RadNumericTextBox", input)
        {
            // Only a CssClassAttributeValue exactly equal to riUp gives Up. Any other value,
            // including riUp with extra classes, such as riUp riHover, gives Down.
            spinType = (spinButton.CssClassAttributeValue.Equals("riUp")) ? SpinButtonType.Up : SpinButtonType.Down;

            TargetsCustomControlTypes.Add(ControlName, typeof(RadNumericTextBox));
        }

        public NumericSpinAction()
        {
        }


        #endregion


        #region Overriden Methods

        public override void Execute(Browser browser)
        {
            RadNumericTextBox numericTextbox = ControlElement.As<RadNumericTextBox>();

            // Only Up and Down are handled; any other enum value makes the replay do nothing.
            switch (SpinButtonType)
            {
                case SpinButtonType.Up:
                    numericTextbox.SpinUpClick();
                    break;
                case SpinButtonType.Down:
                    numericTextbox.SpinDownClick();
                    break;
            }
        }

        public override void ToCode()
        {
            base.ToCode();

            // Starts empty and stays empty unless SpinButtonType is Up or Down; the chosen name is
            // then invoked with no arguments.
            string methodToInvoke = string.Empty;
            switch (SpinButtonType)
            {
                case SpinButtonType.Up:
                    methodToInvoke = "SpinUpClick";
                    break;
                case SpinButtonType.Down:
                    methodToInvoke = "SpinDownClick";
                    break;
            }

            this.InvokeMethod(ControlName, typeof(RadNumericTextBox), true, methodToInvoke, new object[0]);
        }

        #endregion
    }

    /// <summary>
    /// Records a click on a RadTextBox's built-in button; it keeps no state of its own beyond the
    /// control.
    /// </summary>
    [DataContract(Name = "TextBoxButtonClickAction", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadInput")]
    [Serializable]
    public class TextBoxButtonClickAction : RadControlAction
    {
        #region .ctor

        public TextBoxButtonClickAction(Element input)
            : base("RadTextBox", input)
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadTextBox));
        }

        public TextBoxButtonClickAction()
        {
        }


        #endregion


        #region Overriden properties

        protected override string Description
        {
            get
            {
                return "built-in button click action.";
            }
        }


        #endregion


        #region Overriden methods
        
        public override void Execute(Browser browser)
        {
            RadTextBox textBox = ControlElement.As<RadTextBox>();
            textBox.ButtonClick();
        }

        public override void ToCode()
        {
            base.ToCode();

            // Emits a no-argument ButtonClick call on RadTextBox, matching what Execute does at
            // replay.
            this.InvokeMethod(ControlName, typeof(RadTextBox), true, "ButtonClick", new object[0]);
        }


        #endregion
    }
}
