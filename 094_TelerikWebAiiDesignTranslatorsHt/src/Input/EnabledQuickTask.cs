/*
 * Template for quick tasks on boolean input states. Initialize calls the virtual hooks in order:
 * ValidateInputType filters by control type, ValidateValue decides whether the current state
 * qualifies, and InitializeValue stores GetInputValue's result in Value. GetTask pairs that Value
 * with the State property in an InputStateVerificationDescriptor. Derived tasks change the state
 * being checked by overriding State, ValueKeyword and the two value hooks.
 */
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common;
using ArtOfTest.WebAii;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;
using InputControl = Telerik.WebAii.Controls.Html.RadInput;

namespace Telerik.WebAii.Design.Translators.Html.Input
{
    /// <summary>
    /// QuickTask for verifying the Enabled property of a RadInput.
    /// </summary>
    public class EnabledQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Members

        /// <summary>
        /// Captured state; derived classes reach it through Value.
        /// </summary>
        private bool inputValue;

        #endregion

        #region Protected Members

        protected override string DisplayMessage
        {
            // The text comes from ValueKeyword; for example a disabled input gives "input is
            // disabled.".
            get { return string.Format("input is {0}.", ValueKeyword); }
        }

        /// <summary>
        /// Virtual so that derived tasks can replace enabled/disabled with their own fixed word.
        /// </summary>
        protected virtual string ValueKeyword
        {
            get { return (inputValue) ? "enabled" : "disabled"; }
        }

        protected virtual InputState State
        {
            // Tells the descriptor which state is being verified; derived tasks override it.
            get { return InputState.Enabled; }
        }

        protected bool Value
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
                // Rejection by type happens before any state is read.
                return false;
            }

            // Get the input value.
            if (!ValidateValue(input))
            {
                // In this base class ValidateValue returns !Enabled, so an enabled input stops
                // here and only disabled inputs go on.
                return false;
            }

            // Initialize the state of the control.
            InitializeValue(input);

            // Reached only after both hooks pass and Value has been set.
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            // Combines the overridable State with the Value captured in Initialize.
            return new InputStateVerificationDescriptor(ControlElement, State, Value);
        }

        #endregion

        #region Protected Methods

        protected void InitializeValue(InputControl input)
        {
            // For the base class this stores Enabled, which is false once ValidateValue has
            // passed.
            Value = GetInputValue(input);
        }

        protected virtual bool GetInputValue(InputControl input)
        {
            return input.Enabled;
        }

        protected virtual bool ValidateValue(InputControl input)
        {
            // Inverted check: the base task qualifies only disabled inputs, so the recorded Value
            // is false and the keyword reads "disabled".
            return (!input.Enabled);
        }

        protected virtual bool ValidateInputType(InputControl input)
        {
            // Accepts every input type; derived classes may narrow it.
            return true;
        }

        #endregion
    }
}
