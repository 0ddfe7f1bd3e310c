using System;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Controls.HtmlControls;
using System.Runtime.Serialization;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadInput
{
    /// <summary>
    /// Verifies the RadInput password mode.
    /// <remarks>
    /// Note this descriptor is also a quick task and can be invoked from the element's context menu.
    /// </remarks>
    /// </summary>
    [Serializable]
    [DataContract(Name = "PasswordVerificationDescriptor")]
    public class PasswordVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// "RadTextBox" is the control name; the control type registered below has to match it.
        /// </summary>
        public PasswordVerificationDescriptor(Element input, bool value)
            : base("RadTextBox", input)
        {
            // true means the text box is expected to be in password mode.
            IsOrIsNot = (value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot);
            
            // Important to include this or you will get unkown custom class type errors
            // at runtime from the RadControlException class
            TargetsCustomControlTypes.Add(ControlName, typeof(RadTextBoxHtmlControl));
        }
        
        /// <summary>
        /// Default constructor used for serialization. Please do not remove.
        /// </summary>
        public PasswordVerificationDescriptor() { }

        /// <summary>
        /// Description of the verification. Describes what the verification will verify.
        /// <remarks>
        /// This is used for the automatically generated "Overridden Semantic Description"
        /// property and other informational purposes.
        /// </remarks>
        /// </summary>
        protected override string Description
        {
            get
            {
                // Example: Is gives "is in password mode.".
                return string.Format("{0} in password mode.", (IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not"));
            }
        }

        /// <summary>
        /// Get the QuickTask to perform.
        /// <remarks>
        /// NOTE: Do not share VerificationDescriptors objects. Always
        /// return a new object. This method can get called multiple times.
        /// </remarks>
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            // PasswordQuickTask is what offers this check from the context menu.
            return new IQuickTask[] { new PasswordQuickTask() };
        }

        /// <summary>
        /// Compares the current browser RadInput password mode for equality to 
        /// the active element RadInput password mode.
        /// </summary>
        /// <param name="targetBrowser"></param>
        public override void Verify(Browser targetBrowser)
        {
            // Resolved as a RadTextBox, because IsInPasswordMode is read from that control type.
            RadTextBoxHtmlControl input = ControlElement.As<RadTextBoxHtmlControl>();
            
            bool isExpectedValue = IsOrIsNot == SimpleBooleanLogic.Is;
            bool currentState = input.IsInPasswordMode;

            // Any mismatch with the expected password mode fails.
            if (currentState != isExpectedValue)
            {   
                // If there is a difference we want to throw an exception.
                // VerificationException will record the verification that failed
                string message = "RadTextBoxinput password mode verification failed";
                // The expected and actual values are passed as "True" or "False" strings.
                throw new VerificationException(
                  targetBrowser, this, message, isExpectedValue.ToString(), currentState.ToString());
            }
        }

        /// <summary>
        /// The generated code checks IsInPasswordMode with the same message as Verify.
        /// </summary>
        public override void ToCode()
        {
            // Make sure to call this
            base.ToCode();
            
            // The message used when the verification fails
            string message = "RadTextBoxinput password mode verification failed";

            // Call the ToCode method on the RadControlVerification class which 
            // will add the element locator constructor, etc.
            ToCode(message, typeof(RadTextBoxHtmlControl), 
                "IsInPasswordMode", IsOrIsNot == SimpleBooleanLogic.Is);
        }
    }
}
