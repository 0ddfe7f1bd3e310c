/*
 * Verification step that checks whether an editor is in full-screen mode. The constructor stores
 * the expected state as Is or IsNot and maps the control name to the editor control type. Verify
 * compares that state with the live IsFullScreen flag and throws on a mismatch. ToCode writes the
 * same check as code, and GetQuickTasks offers the full-screen quick task.
 */
namespace Telerik.Web.UI.Translators.RadEditor
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Extensibility;
    using ArtOfTest.WebAii.Design.Exceptions;
    using Telerik.Web.UI.Translators.Common;

    [Serializable()]
    [DataContract(Name = "EditorFullScreenVerificationDescriptor")]
    public class EditorFullScreenVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Parameterless constructor for creating the step without arguments; it sets no
        /// expectation and no control mapping itself.
        /// </summary>
        public EditorFullScreenVerificationDescriptor()
        {
        }

        /// <summary>
        /// Constructs an EditorFullScreenVerificationDescriptor object
        /// </summary>
        /// <param name="radEditor">RadEditor</param>
        /// <param name="expected">Expected Output</param>
        public EditorFullScreenVerificationDescriptor(Element radEditor, bool expected)
            : base("RadEditor", radEditor)
        {
            // True maps to Is and false to IsNot.
            IsOrIsNot = expected ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadEditorHtmlControl));            
        }

        /// <summary>
        /// Description used by the base IsOrIsNotVerificationDescriptor class
        /// </summary>
        protected override string Description
        {
            get { return string.Format("{0} in FullScreenMode.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not"); }
        }

        public override void Verify(Browser targetBrowser)
        {
            RadEditorHtmlControl radEditor = this.ControlElement.As<RadEditorHtmlControl>();
            bool isFullScreen = radEditor.IsFullScreen;
            // An Is rule means full screen is required; for example, an IsNot rule with the editor
            // in full screen throws with expected False and actual True.
            bool expectedOutput = IsOrIsNot == SimpleBooleanLogic.Is;

            if (isFullScreen != expectedOutput)
            {
                throw new VerificationException(targetBrowser, this,
                    "Editor full screen verification failed", expectedOutput.ToString(), isFullScreen.ToString());
            }
        }

        public override void ToCode()
        {
            // The base output comes before the comparison, and the message matches Verify's so
            // both report a failure the same way.
            base.ToCode();

            string verificationMessage = "Editor full screen verification failed";
            ToCode(verificationMessage, typeof(RadEditorHtmlControl), "IsFullScreen", IsOrIsNot == SimpleBooleanLogic.Is);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] 
            { 
                new EditorFullScreenQuickTask()
            };
        }
    }
}
