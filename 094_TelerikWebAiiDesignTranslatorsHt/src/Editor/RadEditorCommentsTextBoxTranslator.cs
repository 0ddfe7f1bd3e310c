/*
 * Locates the comment text area of a RadEditor and turns recorded clicks on it into
 * EditorCommentsTextBoxClickAction steps. Locators caches one find expression, which needs a
 * textarea whose class is exactly reCommentTextArea. EditorTranslator is declared as the parent
 * locator. Only click commands are translated, and every other command returns false with a null
 * descriptor. The text area offers no verifications and exactly one action type.
 */
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.Editor
{
    public class RadEditorCommentsTextBoxTranslator : RadControlLocator, IVerificationProvider, IActionTranslator
    {
        #region Fields

        /// <summary>
        /// Cache filled on the first read of Locators.
        /// </summary>
        private ArtOfTest.Common.IFindExpression[] findExpressions;

        #endregion

        public override ArtOfTest.Common.IFindExpression[] Locators
        {
            get
            {
                // Built lazily, so every later call returns the same array.
                if (findExpressions == null)
                {
                    HtmlFindExpression findExpression1 = new HtmlFindExpression(
                        "class=reCommentTextArea",
                        "TagName=textarea");
                    findExpressions = new HtmlFindExpression[]{ 
                    findExpression1};
                }

                return findExpressions;
            }
        }

        /// <summary>
        /// Sets the parent locator type.
        /// </summary>
        public override System.Type[] ParentLocators
        {
            get
            {
                // Ties this translator to elements found under EditorTranslator.
                return new System.Type[] { typeof(EditorTranslator) };
            }
        }

        /// <summary>
        /// Returns the type of the control that this translator provides.
        /// </summary>
        public override System.Type ControlType
        {
            get
            {
                return typeof(RadEditorCommentsTextBox);
            }
        }

        public override bool TranslateCommand(
            Element translatorLocatorElement,
            HtmlCapturedCommand command,
            out ActionDescriptor recordedDescriptor)
        {
            // Assigned first because an out parameter must be set on every return path.
            recordedDescriptor = null;

            // A click yields the text-area click action. Any other command type records nothing.
            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                recordedDescriptor = new EditorCommentsTextBoxClickAction(translatorLocatorElement);
                return true;
            }

            return false;
        }

        #region IVerificationProvider Members

        /// <summary>
        /// Returns the types of verifications this control supports.
        /// </summary>
        /// <returns>An array of verification type.</returns>
        public System.Type[] GetVerifications()
        {
            // No verifications are offered for the text area itself.
            return new System.Type[] { };
        }

        #endregion

        #region IActionTranslator members

        /// <summary>
        /// Gets the types of interactions this control supports
        /// </summary>
        public override System.Type[] ControlActionTypes
        {
            get
            {
                // Lists the one action type that TranslateCommand can produce.
                return new System.Type[] { typeof(EditorCommentsTextBoxClickAction) };
            }
        }

        #endregion
    }
}
