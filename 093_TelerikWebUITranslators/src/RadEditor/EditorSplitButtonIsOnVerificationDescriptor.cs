/*
 * Verifies whether an editor split button is or is not in its On state, using the Is or IsNot
 * choice as the expected boolean. Verify reads IsOn from the live control, and ToCode emits the
 * equivalent check with the same failure message. GetQuickTasks offers a quick task for it.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Exceptions;

namespace Telerik.Web.UI.Translators.RadEditor
{
    [Serializable]
    [DataContract(Name = "EditorSplitButtonIsOnVerificationDescriptor")]
    public class EditorSplitButtonIsOnVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Adds no target type; only the element constructor registers the wrapper under
        /// ControlName.
        /// </summary>
        public EditorSplitButtonIsOnVerificationDescriptor()
            : base()
        {
        }

        public EditorSplitButtonIsOnVerificationDescriptor(Element radEditorSplitButton, bool expected)
            : base("RadEditorSplitButton", radEditorSplitButton)
        {
            // True becomes Is and false becomes IsNot; Verify maps it back the same way.
            this.IsOrIsNot = expected ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadEditorSplitButtonHtmlControl));
        }

        protected override string Description
        {
            get
            {
                // Reads the live control, so building the description needs the element to be
                // available.
                RadEditorSplitButtonHtmlControl radEditorSplitButton = this.ControlElement.As<RadEditorSplitButtonHtmlControl>();
                return String.Format("{0} {1} On.", radEditorSplitButton.CommandName, (IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not");
            }
        }

        public override void Verify(Browser targetBrowser)
        {
            RadEditorSplitButtonHtmlControl radEditorSplitButton = this.ControlElement.As<RadEditorSplitButtonHtmlControl>();
            bool actual = radEditorSplitButton.IsOn;
            bool expected = IsOrIsNot == SimpleBooleanLogic.Is;

            // Example: IsOrIsNot is IsNot and the button is on, so actual true differs from
            // expected false, and the step fails reporting False against True.
            if (actual != expected)
            {
                throw new ArtOfTest.WebAii.Design.Exceptions.VerificationException(targetBrowser, this,
                         String.Format("EditorSplitButton IsOn verification failed"),
                         expected.ToString(), actual.ToString());
            }
        }

        public override void ToCode()
        {
            base.ToCode();
            String message = "EditorSplitButton IsOn verification failed";
            ToCode(message, typeof(RadEditorSplitButtonHtmlControl), "IsOn", (IsOrIsNot == SimpleBooleanLogic.Is));
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
            {
                new EditorSplitButtonIsOnQuickTask()
            };
        }
    }
}
