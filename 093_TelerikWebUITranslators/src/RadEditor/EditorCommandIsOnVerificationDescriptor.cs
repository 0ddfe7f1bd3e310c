/*
 * Describes a check that a RadEditor tool command is, or is not, toggled on. The expected outcome
 * is stored as Is or IsNot in the base descriptor instead of as a plain bool. Verify reads IsOn
 * from the live command control and throws a VerificationException when it differs from that
 * expectation. ToCode emits the same check against the IsOn property, and GetQuickTasks offers the
 * matching quick task.
 */
using System;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Extensibility;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Exceptions;
using System.ComponentModel;
using ArtOfTest.WebAii.Design;
using System.Drawing.Design;
using ArtOfTest.WebAii.Controls.HtmlControls;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadEditor
{
    [Serializable]
    [DataContract(Name="EditorCommandIsOnVerificationDescriptor")]
    public class EditorCommandIsOnVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        public EditorCommandIsOnVerificationDescriptor() { }

        #region Ctor

        public EditorCommandIsOnVerificationDescriptor(Element radEditorCommand, bool expected)
            : base("RadEditorCommand", radEditorCommand)
        {
            // A true argument means the command is expected to be on, and false means it is
            // expected to be off; this is the only place the bool enters the descriptor.
            this.IsOrIsNot = expected ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            // Maps this descriptor's control name to the command wrapper type, so the target
            // element is treated as a RadEditorCommandHtmlControl.
            base.TargetsCustomControlTypes.Add(base.ControlName, typeof(RadEditorCommandHtmlControl));
        }

        #endregion

        protected override string Description
        {
            get
            {
                RadEditorCommandHtmlControl commandControl = ControlElement.As<RadEditorCommandHtmlControl>();
                // For a command named Bold with IsNot, this reads "Bold is not On.".
                return string.Format("{0} {1} On.", commandControl.CommandName, this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        #region Verify
        
        public override void Verify(Browser targetBrowser)
        {
            RadEditorCommandHtmlControl commandControl = ControlElement.As<RadEditorCommandHtmlControl>();

            bool actual = commandControl.IsOn;

            // Turns Is or IsNot back into a bool, so a single inequality test below catches a
            // mismatch in either direction.
            bool expected = this.IsOrIsNot == SimpleBooleanLogic.Is;

            if (actual != expected)
            {
                throw new VerificationException(targetBrowser, this, "EditorCommand IsOn verification failed",
                    expected.ToString(), actual.ToString() );
            }
        }
        
        public override void ToCode()
        {
            // Base code generation runs first and the IsOn assertion is added after it.
            base.ToCode();

            string errMessage = "EditorCommand IsOn verification failed";

            // Passes the expected bool, so the generated code asserts that IsOn equals true for Is
            // and false for IsNot.
            ToCode(errMessage, typeof(RadEditorCommandHtmlControl), "IsOn", (this.IsOrIsNot == SimpleBooleanLogic.Is));
        }
        #endregion Verify

        #region GetQuickTasks

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] 
            {
                new EditorCommandIsOnQuickTask()
            };
        }
        #endregion
    }
}
