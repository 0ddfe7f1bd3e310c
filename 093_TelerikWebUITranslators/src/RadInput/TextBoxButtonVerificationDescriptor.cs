/*
 * Checks whether a RadTextBox's built-in button is shown, with the expectation stored as Is or
 * IsNot. Verify reads ShowButton from the live text box wrapper and throws a VerificationException
 * on any mismatch. ToCode emits the same assertion on ShowButton after the base code generation.
 * GetQuickTasks offers the matching quick task.
 */
using System;
using System.CodeDom;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Exceptions;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Controls.HtmlControls;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadInput
{
    [Serializable]
    [DataContract(Name = "TextBoxButtonVerificationDescriptor")]
    public class TextBoxButtonVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Ctor
        public TextBoxButtonVerificationDescriptor(Element input, bool isButtonEnabled)
            : base("RadTextBox", input)
        {
            // A true argument sets Is, meaning the button is expected to be present; false sets
            // IsNot.
            this.IsOrIsNot = isButtonEnabled ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            // Makes the RadTextBox target resolve as a text box wrapper, which Verify and the
            // generated code rely on.
            base.TargetsCustomControlTypes.Add(base.ControlName, typeof(RadTextBoxHtmlControl));
        }

        public TextBoxButtonVerificationDescriptor() { }
        #endregion

        #region Properties

        protected override string Description
        {
            // For Is, this reads "built-in button is enabled.".
            get { return string.Format("built-in button {0} enabled.", this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not"); }
        }

        #endregion

        #region GetQuickTasks
        /// <summary>
        /// Enumerate quick tasks for this descriptor
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] 
            {
            new TextBoxButtonEnabledQuickTask()
            };
        }

        #endregion GetQuickTasks

        #region Verify & ToCode
        public override void Verify(Browser targetBrowser)
        {
            RadTextBoxHtmlControl t = ControlElement.As<RadTextBoxHtmlControl>();
            bool expected = this.IsOrIsNot == SimpleBooleanLogic.Is;
            // ShowButton is the live value compared here and also the property named in ToCode.
            bool actual = t.ShowButton;
            // A mismatch in either direction fails: Is with no button, or IsNot with a button.
            if (expected != actual)
            {
                string errMessage = string.Format("RadTextBox: built-in button enabled verification failed");

                throw new VerificationException(targetBrowser, this, errMessage, expected.ToString(), actual.ToString());
            }
        }
        public override void ToCode()
        {
            base.ToCode();

            string errMessage = string.Format("RadTextBox: built-in button enabled verification failed");

            // The expected bool is embedded, so the generated assertion is that ShowButton equals
            // true for Is and false for IsNot.
            ToCode(errMessage, typeof(RadTextBoxHtmlControl), "ShowButton", 
                (this.IsOrIsNot == SimpleBooleanLogic.Is));
        }

        #endregion
    }
}
