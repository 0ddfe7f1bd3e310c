/*
 * Offers a quick verification that an editor split button is or is not expanded. Initialize must
 * run first: it keeps the wrapper and captures the expanded state once.
 */
using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Exceptions;
using Telerik.Web.UI.Translators.Common;


namespace Telerik.Web.UI.Translators.RadEditor
{
    public class EditorSplitButtonIsExpandedQuickTask : RadControlQuickTask
    {
        /// <summary>
        /// Kept so DisplayMessage can read the button's command name at the time the message is
        /// shown.
        /// </summary>
        private RadEditorSplitButtonHtmlControl radEditorSplitButton;
        private bool isExpanded;


        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "RadEditorSplitButton");
            radEditorSplitButton = currentElement.As<RadEditorSplitButtonHtmlControl>();
            isExpanded = radEditorSplitButton.IsExpanded;

            return true;
        }


        protected override string DisplayMessage
        {
            get
            {
                // Example: a button with command name FontName that was expanded gives 'FontName
                // is expanded.'
                return String.Format("{0} {1} expanded.", radEditorSplitButton.CommandName, isExpanded ? "is" : "is not");
            }
        }


        public override AutomationDescriptor GetTask()
        {
            // The captured state becomes the expected value of the generated verification.
            return new EditorSplitButtonIsExpandedVerificationDescriptor(ControlElement, isExpanded);
        }
    }
}
