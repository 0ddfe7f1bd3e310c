/*
 * Checks that a RadInput control is, or is not, in a given state. The constructor takes a plain
 * bool and maps it onto Is or IsNot, and the expected state is serialized as CurrentState. Verify
 * reads the control's State and throws a VerificationException when the Is/IsNot condition fails.
 * ToCode emits the same check and binds the InputState type for the expected value.
 */
namespace Telerik.Web.UI.Translators.RadInput
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design.Exceptions;
    using ArtOfTest.WebAii.Design.Extensibility;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.Web.UI.Translators.Common;

    [Serializable]
    [DataContract(Name = "InputStateVerificationDescriptor")]
    public class InputStateVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        private ControlState currentStateType;

        public InputStateVerificationDescriptor(Element inputElement, ControlState stateType, bool isOrIsNot) : base(inputElement)
        {
            this.currentStateType = stateType;
            // true maps to Is and false maps to IsNot, so callers can pass a plain flag.
            this.IsOrIsNot = isOrIsNot ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
        }

        public InputStateVerificationDescriptor() { }

        [Category("Behavior")]
        [DataMember(Name = "CurrentState")]
        [DataDriven, Description("The Input control state to verify.")]
        public ControlState CurrentState
        {
            get { return currentStateType; }
            set
            {
                currentStateType = value;
                this.OnPropertyChanged("CurrentState");
            }
        }

        protected override string Description
        {
            // Both values are formatted by their enum names, so the text shows Is or IsNot
            // followed by the quoted state name.
            get { return string.Format("that Input is {0} '{1}'.", IsOrIsNot, currentStateType); }
        }

        public override void Verify(Browser targetBrowser)
        {
            RadInputHtmlControl input = this.ControlElement.As<RadInputHtmlControl>();
            RadInputHtmlControl.StateType actual = input.State;

            // Fails on a mismatch under Is, or on a match under IsNot.
            if (IsOrIsNot == SimpleBooleanLogic.Is && CurrentState != actual ||
                IsOrIsNot == SimpleBooleanLogic.IsNot && CurrentState == actual)
            {
                string message = "RadInput: state verification failed";
                // Failure reports use the enum names, with a 'not ' prefix under IsNot.
                string expectedText = (IsOrIsNot == SimpleBooleanLogic.Is) ? CurrentState.ToString() : "not " + CurrentState.ToString();
                throw new VerificationException(targetBrowser, this, message, expectedText, actual.ToString());
            }
        }

        public override void ToCode()
        {
            base.ToCode();
            object stateClass = this.BindClassCode(typeof(InputState));
            string verificationMessage = "RadInput: state verification failed";
            ToCode(verificationMessage, typeof(RadInputHtmlControl), "State", stateClass, IsOrIsNot == SimpleBooleanLogic.Is);
        }
    }
}
