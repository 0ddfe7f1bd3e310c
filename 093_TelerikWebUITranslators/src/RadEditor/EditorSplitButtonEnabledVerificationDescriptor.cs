using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Exceptions;
using System.Runtime.Serialization;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Extensibility;

namespace Telerik.Web.UI.Translators.RadEditor
{
    /// <summary>
    /// Verification descriptor for checking whether the specified instance of the EditorSplitButton is Enabled.
    /// </summary>
    [Serializable]
    [DataContract(Name = "EditorSplitButtonEnabledVerificationDescriptor")]
    public class EditorSplitButtonEnabledVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// This default constructor will allow the translator to create instances declaratively.
        /// ************** DO NOT DELETE *****************
        /// </summary>
        public EditorSplitButtonEnabledVerificationDescriptor()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditorSplitButtonEnabledVerificationDescriptor"/> class.
        /// </summary>
        /// <param name="radEditorSplitButton">Element instance that represents a specific RadEditor SplitButton.</param>
        /// <param name="expected">Bool value that indicates the expected Enabled state of the specified EditorSplitButton.</param>
        public EditorSplitButtonEnabledVerificationDescriptor(Element radEditorSplitButton, bool expected) : base("RadEditorSplitButton", radEditorSplitButton)
        {
            // The expected bool maps onto IsOrIsNot: true checks that the button is enabled, false
            // checks that it is not.
            this.IsOrIsNot = expected ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            // Registers the split-button control type, so generated code wraps the element as that
            // type.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadEditorSplitButtonHtmlControl));
        }

        /// <summary>
        /// Gets a description of this instance.
        /// </summary>
        protected override string Description
        {
            get
            {
                // The description reads the control's CommandName from the live element each time
                // it is built.
                RadEditorSplitButtonHtmlControl editor_ddl = this.ControlElement.As<RadEditorSplitButtonHtmlControl>();

                return string.Format("{0} {1} Enabled.", editor_ddl.CommandName, (IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not"));
            }
        }

        /// <summary>
        /// Verifies whether the RadEditor splitbutton instance is enabled.
        /// </summary>
        /// <param name="targetBrowser">Browser instance to perform verification on.</param>
        public override void Verify(Browser targetBrowser)
        {
            RadEditorSplitButtonHtmlControl editor_SplitButton = this.ControlElement.As<RadEditorSplitButtonHtmlControl>();

            // Retrieve Enabled value for RadEditor SplitButton locator control
            bool actual_visibility = editor_SplitButton.Enabled;

            // If not the expected, then fail.
            bool expected_visibility = IsOrIsNot == SimpleBooleanLogic.Is;
            // Only an exact mismatch fails; the exception carries the expected and actual values
            // as "True" or "False".
            if (actual_visibility != expected_visibility)
            {
                // Throw the appropriate error.
                throw new VerificationException(targetBrowser, this, 
                    "EditorSplitButton Enabled verification failed", expected_visibility.ToString(), actual_visibility.ToString());
            }
        }

        /// <summary>
        /// Generate code for the current instance.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();

            string message = "EditorSplitButton enabled verification failed";
            // The generated check targets the Enabled property with the same expectation that
            // Verify uses.
            ToCode(message, typeof(RadEditorSplitButtonHtmlControl), "Enabled", this.IsOrIsNot == SimpleBooleanLogic.Is);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new EditorSplitButtonEnabledQuickTask() };
        }
    }
}
