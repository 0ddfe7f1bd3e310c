using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Exceptions;
using System.ComponentModel;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility;
using System.Runtime.Serialization;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

namespace Telerik.Web.UI.Translators.RadEditor
{
    /// <summary>
    /// Verification descriptor for checking whether the specified instance of the EditorDropDown is Enabled.
    /// </summary>
    [Serializable]
    [DataContract(Name = "EditorDropDownEnabledVerificationDescriptor")]
    public class EditorDropDownEnabledVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// This default constructor will allow the translator to create instances declaratively.
        /// ************** DO NOT DELETE *****************
        /// </summary>
        public EditorDropDownEnabledVerificationDescriptor()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditorDropDownEnabledVerificationDescriptor"/> class.
        /// </summary>
        /// <param name="radEditorDropDown">Element instance that represents a specific RadEditor DropDown.</param>
        /// <param name="expected">Bool value that indicates the expected Enabled state of the specified EditorDropDown.</param>
        public EditorDropDownEnabledVerificationDescriptor(Element radEditorDropDown, bool expected) : base("RadEditorDropDown", radEditorDropDown)
        {
            // Maps the expected flag onto IsOrIsNot, so false means the check requires the
            // drop-down to be disabled.
            this.IsOrIsNot = expected ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            // Registers the drop-down control type, so generated code wraps the element as
            // RadEditorDropDownHtmlControl.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadEditorDropDownHtmlControl));
        }

        /// <summary>
        /// Gets a description of this instance.
        /// </summary>
        protected override string Description
        {
            get
            {
                // The description wraps the live element to read its CommandName each time it is
                // built.
                RadEditorDropDownHtmlControl editor_ddl = this.ControlElement.As<RadEditorDropDownHtmlControl>();

                return string.Format("{0} {1} Enabled.", editor_ddl.CommandName, (IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not"));
            }
        }

        /// <summary>
        /// Verifies whether the RadEditor dropdown instance is enabled.
        /// </summary>
        /// <param name="targetBrowser">Browser instance to perform verification on.</param>
        public override void Verify(Browser targetBrowser)
        {
            RadEditorDropDownHtmlControl editor_ddl = this.ControlElement.As<RadEditorDropDownHtmlControl>();

            // Retrieve Enabled value for RadEditor DropDown locator control
            bool actual_visibility = editor_ddl.Enabled;

            // If not the expected, then fail.
            bool expected_visibility = IsOrIsNot == SimpleBooleanLogic.Is;
            // Only a mismatch between the expected and actual Enabled state throws.
            if (actual_visibility != expected_visibility)
            {
                // Throw the appropriate error.
                throw new VerificationException(targetBrowser, this,
                    "EditorDropDown Enabled verification failed", expected_visibility.ToString(), actual_visibility.ToString());
            }
        }

        /// <summary>
        /// Generate code for the current instance.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();

            string message = "EditorDropDown enabled verification failed";
            // The generated code checks the Enabled property against the same expected state that
            // Verify uses.
            ToCode(message, typeof(RadEditorDropDownHtmlControl), "Enabled", this.IsOrIsNot == SimpleBooleanLogic.Is);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new EditorDropDownEnabledQuickTask() };
        }
    }    
}
