using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Telerik.Web.UI.Translators.RadEditor
{
    /// <summary>
    /// Describes an action that verifies if the EditorCommand is enabled or not.
    /// </summary>
    [DataContract(Name = "EditorCommandEnabledVerificationDescriptor")]
    [Serializable]
    public class EditorCommandEnabledVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Initializes a new instance of the EditorCommandEnabledVerificationDescriptor class.
        /// </summary>
        public EditorCommandEnabledVerificationDescriptor()
        {
        }

        /// <summary>
        /// Initializes a new instance of the EditorCommandEnabledVerificationDescriptor class.
        /// </summary>
        /// <param name="radEditorCommand">The editor command.</param>
        /// <param name="expected">if set to <c>true</c> [expected].</param>
        ///
        public EditorCommandEnabledVerificationDescriptor(Element radEditorCommand, bool expected)
            : base("RadEditorCommand", radEditorCommand)
        {
            // true means the command is expected to be enabled.
            IsOrIsNot = expected ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadEditorCommandHtmlControl));
        }

        /// <summary>
        /// Gets a short description of this VerificationDescriptor for documentation.
        /// </summary>
        protected override string Description
        {
            get
            {
                // Builds the description from the live element, so showing the description needs
                // the control to be reachable.
                RadEditorCommandHtmlControl editorCommand = ControlElement.As<RadEditorCommandHtmlControl>();
                return String.Format("{0} {1} Enabled.",
                    editorCommand.CommandName,
                        IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        /// <summary>
        /// Executes the verification.
        /// </summary>
        /// <param name="targetBrowser">Target browser instance.</param>
        public override void Verify(Browser targetBrowser)
        {
            RadEditorCommandHtmlControl editorCommand = ControlElement.As<RadEditorCommandHtmlControl>();
            bool actual = editorCommand.Enabled;
            bool expected = (this.IsOrIsNot == SimpleBooleanLogic.Is);
            // Equality of two bools already covers both is and is-not modes.
            if (actual != expected)
            {
                throw new VerificationException(targetBrowser, this, "EditorCommand Enabled verification failed", expected.ToString(),
                    actual.ToString());
            }
        }

        /// <summary>
        /// Generates code to represent this descriptor. It adds this descriptors to the current view's
        /// script builder.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
            // The generated message casing differs from the Verify message; both are free text.
            string message = "EditorCommand enabled verification failed";
            this.ToCode(message, typeof(RadEditorCommandHtmlControl),
                "Enabled", IsOrIsNot == SimpleBooleanLogic.Is);
        }

        /// <summary>
        /// Returns an array of quick tasks for this verification or null if there is no quick task for this verification.
        /// </summary>
        /// <returns>An array of quick tasks for this verification or null if there is no quick task for this verification</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new EditorCommandEnabledQuickTask() };
        }
    }
}
