/*
 * Locates commented text inside a RadEditor and turns recorded clicks on it into
 * EditorCommentClickAction steps. Locators builds its find expression once and caches it. A match
 * needs a font tag whose class contains reComment, because "=~" is a partial match rather than the
 * exact "=" used by the sibling comment translators. EditorTranslator is declared as the parent
 * locator. Only click commands are translated. The provider offers two verification types and one
 * action type.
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
    public class RadEditorCommentTranslator : RadControlLocator, IVerificationProvider, IActionTranslator
    {
        #region Fields

        /// <summary>
        /// Cache filled on the first read of Locators and returned unchanged afterwards.
        /// </summary>
        private ArtOfTest.Common.IFindExpression[] findExpressions;

        #endregion

        public override ArtOfTest.Common.IFindExpression[] Locators
        {
            get
            {
                // Built lazily, so the same array instance is handed out on every later call.
                if (findExpressions == null)
                {
                    HtmlFindExpression findExpression1 = new HtmlFindExpression(
                        "class=~reComment",
                        "TagName=font");
                    // Only one expression is used, and both conditions in it must hold for a
                    // match.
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
                return typeof(RadEditorComment);
            }
        }

        public override bool TranslateCommand(
            Element translatorLocatorElement,
            HtmlCapturedCommand command,
            out ActionDescriptor recordedDescriptor)
        {
            // The out parameter must be assigned on every path, so it starts as null for the
            // non-click case.
            recordedDescriptor = null;

            // Only clicks produce a step. Any other command type returns false with a null
            // descriptor.
            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                recordedDescriptor = new EditorCommentClickAction(translatorLocatorElement);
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
            // Offers a verification of the comment text and one of the commented text.
            return new System.Type[] { typeof(EditorCommentTextVerificationDescriptor), typeof(EditorCommentedTextVerificationDescriptor) };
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
                // Click is the only action this translator produces, matching TranslateCommand.
                return new System.Type[] { typeof(EditorCommentClickAction) };
            }
        }

        #endregion
    }
}
