/*
 * Locates the comments view box of a RadEditor so that its text can be verified. Locators caches
 * one find expression, which needs a div whose class is exactly reCommentView. EditorTranslator is
 * declared as the parent locator. TranslateCommand never records a step, and ControlActionTypes is
 * empty, so the box has no actions. Only EditorCommentsBoxTextVerificationDescriptor is offered as
 * a verification.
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
    public class RadEditorCommentsBoxTranslator : RadControlLocator, IVerificationProvider, IActionTranslator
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
                // Built once. Later reads return the same array.
                if (findExpressions == null)
                {
                    HtmlFindExpression findExpression1 = new HtmlFindExpression(
                        "class=reCommentView",
                        "TagName=div");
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
                return typeof(RadEditorCommentsBox);
            }
        }

        public override bool TranslateCommand(
            Element translatorLocatorElement,
            HtmlCapturedCommand command,
            out ActionDescriptor recordedDescriptor)
        {
            // Every command is declined: the descriptor stays null and the result is false.
            recordedDescriptor = null;

            return false;
        }

        #region IVerificationProvider Members

        /// <summary>
        /// Returns the types of verifications this control supports.
        /// </summary>
        /// <returns>An array of verification type.</returns>
        public System.Type[] GetVerifications()
        {
            // The only check this box supports compares its displayed comment text.
            return new System.Type[] { typeof(EditorCommentsBoxTextVerificationDescriptor) };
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
                // An empty array, consistent with TranslateCommand declining every command.
                return new System.Type[] { };
            }
        }

        #endregion
    }
}
