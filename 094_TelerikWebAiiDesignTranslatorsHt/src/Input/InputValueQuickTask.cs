/*
 * Base flow for value checks on RadInput controls. Initialize refuses empty controls, then
 * consults ValidateInputType, then lets InitializeValue copy a value into the shared Value
 * property. The display-, edit- and text-box-value tasks override those two hooks together with
 * DisplayMessage and GetTask. This class itself reads InputValue and tags its descriptor with
 * InputValueType.Value.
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
    /// QuickTask for verifying the InputValue property of a RadInput.
    /// </summary>
    public class InputValueQuickTask : RadControlIsOrIsNotQuickTask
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
            // Reads Value, so it should only be used after a successful Initialize.
            get { return string.Format("value is '{0}'.", Value); }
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

            // Validate the input is not empty.
            if (input.IsEmpty)
            {
                // The emptiness check comes before the type check, so an empty control fails for
                // every derived task whatever its type.
                return false;
            }

            // Validate the input type.
            if (!ValidateInputType(input))
            {
                // Value stays unset when the type check fails.
                return false;
            }

            // Initialize the value of the control.
            InitializeValue(input);

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            // Selects the plain Value kind; derived tasks pass DisplayValue, EditValue or
            // TextBoxValue instead.
            return new InputValueVerificationDescriptor(ControlElement, Value, InputValueType.Value);
        }

        #endregion

        #region Protected Methods

        protected virtual void InitializeValue(InputControl input)
        {
            // Derived tasks replace this read with their own property.
            Value = input.InputValue;
        }

        protected virtual bool ValidateInputType(InputControl input)
        {
            // Accepts every input type unless a derived task overrides it.
            return true;
        }

        #endregion
    }
}
