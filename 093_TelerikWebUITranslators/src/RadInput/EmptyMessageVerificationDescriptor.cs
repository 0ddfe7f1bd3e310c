/*
 * Checks that a RadInput control's empty message is, or is not, an expected string. The expected
 * message comes from the constructor or the serialized EmptyMessage property. Verify reads the
 * live EmptyMessage and throws a VerificationException when the Is/IsNot condition fails. ToCode
 * emits the same check through the base's IsOrIsNot generator with the same failure message, and
 * GetQuickTasks exposes a quick task for this check.
 */
namespace Telerik.Web.UI.Translators.RadInput
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design.Exceptions;
    using ArtOfTest.WebAii.Design.Extensibility;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.Web.UI.Translators.Common;

    [Serializable]
    [DataContract(Name = "EmptyMessageVerificationDescriptor")]
    public class EmptyMessageVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        private string emptyMessage;

        public EmptyMessageVerificationDescriptor(Element input, string message) : base(input)
        {
            this.emptyMessage = message;
            // Registers the input control type under the control name, so generated code treats
            // the target as a RadInputHtmlControl.
            base.TargetsCustomControlTypes.Add(base.ControlName, typeof(RadInputHtmlControl));
        }

        public EmptyMessageVerificationDescriptor() { }

        [Category("Behavior")]
        [DataMember(Name = "EmptyMessage")]
        [DataDriven, Description("The Input control empty message.")]
        public string EmptyMessage
        {
            get { return emptyMessage; }
            set
            {
                emptyMessage = value;
                OnPropertyChanged("EmptyMessage");
            }
        }

        protected override string Description
        {
            get { return string.Format("empty message is '{0}'.", emptyMessage); }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new EmptyMessageQuickTask() };
        }

        public override void Verify(Browser targetBrowser)
        {
            RadInputHtmlControl input = this.ControlElement.As<RadInputHtmlControl>();
            string actualValue = input.EmptyMessage;
            // Groups as (Is and the values differ) or (IsNot and the values are equal). The
            // comparison is ordinal, so a null expected message matches only a null actual
            // message.
            if (IsOrIsNot == SimpleBooleanLogic.Is && this.EmptyMessage != actualValue
                || IsOrIsNot == SimpleBooleanLogic.IsNot && this.EmptyMessage == actualValue)
            {
                string message = "RadInput: empty message verification failed";
                // Under IsNot the report expects 'not ' plus the message, for example 'not Enter
                // name'.
                string expectedText = (IsOrIsNot == SimpleBooleanLogic.Is) ? EmptyMessage : "not " + EmptyMessage;
                throw new VerificationException(targetBrowser, this, message, expectedText, actualValue);
            }
        }

        public override void ToCode()
        {
            base.ToCode();
            // Matches the Verify message, so recorded runs and generated runs fail with the same
            // text.
            string verificationMessage = "RadInput: empty message verification failed";
            ToCode(verificationMessage, typeof(RadInputHtmlControl), "EmptyMessage", EmptyMessage, (IsOrIsNot == SimpleBooleanLogic.Is));
        }
    }
}
