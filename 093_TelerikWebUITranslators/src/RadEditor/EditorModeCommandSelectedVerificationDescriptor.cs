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
    /// Describes an action that verifies if the EditorModeCommand is selected or not.
    /// </summary>
    [DataContract(Name = "EditorModeCommandSelectedVerificationDescriptor")]
    [Serializable]
    public class EditorModeCommandSelectedVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Initializes a new instance of the EditorModeCommandSelectedVerificationDescriptor class.
        /// </summary>
        public EditorModeCommandSelectedVerificationDescriptor()
        {
        }

        /// <summary>
        /// Initializes a new instance of the EditorModeCommandSelectedVerificationDescriptor class.
        /// </summary>
        /// <param name="editorModeCommand">The editor mode command.</param>
        /// <param name="expected">if set to <c>true</c> [expected].</param>
        ///
        public EditorModeCommandSelectedVerificationDescriptor(Element editorModeCommand, bool expected)
            : base("RadEditorModeCommand", editorModeCommand)
        {
            // The bool maps to the is/is-not setting: true expects the command to be selected.
            IsOrIsNot = expected ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadEditorModeCommandHtmlControl));
        }

        /// <summary>
        /// Gets a short description of this VerificationDescriptor for documentation.
        /// </summary>
        protected override string Description
        {
            get
            {
                return String.Format("RadEditorModeCommand {0} Selected.",
                    IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        /// <summary>
        /// Executes the verification.
        /// </summary>
        /// <param name="targetBrowser">Target browser instance.</param>
        public override void Verify(Browser targetBrowser)
        {
            RadEditorModeCommandHtmlControl editorModeCommand = ControlElement.As<RadEditorModeCommandHtmlControl>();
            bool actual = editorModeCommand.IsSelected;
            bool expected = (this.IsOrIsNot == SimpleBooleanLogic.Is);
            // Expected and actual are reported as "True"/"False" strings.
            if (actual != expected)
            {
                throw new VerificationException(targetBrowser, this, "RadEditorModeCommand Selected verification failed", expected.ToString(),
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
            string message = "RadEditorModeCommand Selected verification failed";
            // Generated code checks the "Selected" property, while Verify reads IsSelected from
            // the control.
            this.ToCode(message, typeof(RadEditorModeCommandHtmlControl),
                "Selected", IsOrIsNot == SimpleBooleanLogic.Is);
        }

        /// <summary>
        /// Returns an array of quick tasks for this verification or null if there is no quick task for this verification.
        /// </summary>
        /// <returns>An array of quick tasks for this verification or null if there is no quick task for this verification</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            // Offers the matching quick task so this check can also be created from the quick-task
            // menu.
            return new IQuickTask[] { new EditorModeCommandSelectedQuickTask() };
        }
    }
}
