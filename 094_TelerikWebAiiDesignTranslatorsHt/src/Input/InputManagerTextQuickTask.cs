/*
 * Captures the Text of an input-manager text box and wraps it in an
 * InputManagerTextVerificationDescriptor. Initialize runs ValidateInputType, then InitializeValue
 * to fill Value, and only then takes its result from the control's emptiness. The virtual hooks
 * let derived tasks read another property or restrict the control type. DisplayMessage and GetTask
 * both depend on the Value set during Initialize.
 */
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common;
using ArtOfTest.WebAii;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;
using InputControl = Telerik.WebAii.Controls.Html.RadInputManagerTextBox;

namespace Telerik.WebAii.Design.Translators.Html.Input
{
    /// <summary>
    /// QuickTask for verifying the Text property of a RadInputManage TextBox.
    /// </summary>
    public class InputManagerTextQuickTask : RadControlQuickTask
    {
        #region Members

        /// <summary>
        /// Backing field for Value; it is null until InitializeValue runs.
        /// </summary>
        private string inputValue;

        #endregion

        #region Protected Members

        protected override string DisplayMessage
        {
            get { return string.Format("text is '{0}'.", Value); }
        }

        protected string Value
        {
            set { inputValue = value; }
            get { return inputValue; }
        }

        #endregion

        #region Public Methods

        public override bool Initialize(ITargetElement currentElement)
        {
            // Initialize the RadControl.
            base.Initialize(currentElement);

            // Get the current state.
            InputControl input = ControlElement.As<InputControl>();

            // Validate the input type.
            if (!ValidateInputType(input))
            {
                // A rejected type leaves Value unset.
                return false;
            }

            // Initialize the state of the control.
            InitializeValue(input);

            // Emptiness is read through the RadInput view of the control. An empty box returns
            // false even though Value has already been filled in.
            return !((Telerik.WebAii.Controls.Html.RadInput)input).IsEmpty;
        }

        public override AutomationDescriptor GetTask()
        {
            // The captured text becomes the descriptor's expected value.
            return new InputManagerTextVerificationDescriptor(ControlElement, Value);
        }

        #endregion

        #region Protected Methods

        protected virtual void InitializeValue(InputControl input)
        {
            // Virtual, so a derived task can capture a different text property here.
            Value = input.Text;
        }

        protected virtual bool ValidateInputType(InputControl input)
        {
            // Accepts every control; override it to narrow the types.
            return true;
        }

        #endregion
    }
}
