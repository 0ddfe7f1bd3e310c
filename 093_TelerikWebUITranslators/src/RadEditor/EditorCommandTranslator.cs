/*
 * Recognizes RadEditor tool buttons and turns recorded clicks on them into editor command actions.
 * Locators match an a element whose class is the plain, selected or disabled tool class, each
 * combined with the same '!_splitbutton' class condition. ParentLocators names EditorTranslator as
 * the parent locator. TranslateCommand produces a descriptor only for click commands, and
 * GetVerifications lists the two verification types offered for a matched button.
 */
using System;

using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;

using ArtOfTest.WebAii.ObjectModel;


using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Translation;

namespace Telerik.Web.UI.Translators.RadEditor
{
    /// <summary>
    /// RadEditor command translator
    /// </summary>
    public class EditorCommandTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        #region override methods
        /// <summary>
        /// Filled on the first read of Locators, so the three FindParam objects are built once per
        /// translator instance and the same array is returned after that.
        /// </summary>
        private FindParam[] findParams;
        /// <summary>
        /// Gets the locator
        /// </summary>
        public override FindParam[] Locators
        {
            get
            {
                if (findParams == null)
                {
                    // The three FindParam objects differ only in the tool class value: plain, with
                    // the selected class or with the disabled class. A button is therefore matched
                    // in any of these states, and each one is limited to the a tag.
                    FindParam fp = new FindParam(new string[]{"class=rade_tool", "class=!_splitbutton"});
                    fp.TagName = "a";
                    FindParam fpSelected = new FindParam(new string[] { "class=rade_tool rade_tool_selected", "class=!_splitbutton" });
                    fpSelected.TagName = "a";
                    FindParam fpDisabled = new FindParam(new string[] { "class=rade_tool rade_tool_disabled", "class=!_splitbutton" });
                    fpDisabled.TagName = "a";

                    findParams = new ArtOfTest.WebAii.ObjectModel.FindParam[] { fp, fpSelected, fpDisabled};
                }
                return findParams;
            }
        }

        /// <summary>
        /// Gets the parent locators
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                // Unlike Locators, this builds a new array on every read.
                return new Type[] { typeof(EditorTranslator) };
            } 
        }
        /// <summary>
        /// Translates the recorded command into a descriptor
        /// </summary>
        /// <param name="translatorLocatorElement"></param>
        /// <param name="command"></param>
        /// <param name="recordedDescriptor"></param>
        /// <returns></returns>
        public bool TranslateCommand(Element translatorLocatorElement, CapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            RadEditorCommandHtmlControl editorCommandElement = translatorLocatorElement.As<RadEditorCommandHtmlControl>();
            // The out value must be set on every path, and it stays null when the command is not
            // translated.
            recordedDescriptor = null;

            
            // Only clicks are translated. Any other browser command type returns false with a null
            // descriptor.
            if (command.CommandType.BrowserCommandType == BrowserCommandType.Click)
            {
                recordedDescriptor = new EditorCommandAction(translatorLocatorElement, RadEditorCommandAction.Click);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Gets the verification list
        /// </summary>
        /// <returns></returns>
        public Type[] GetVerifications()
        {
            // Both verification types are returned on every call, in a new array each time.
            return
               new Type[]{
                                typeof(EditorCommandEnabledVerificationDescriptor),
                                typeof(EditorCommandIsOnVerificationDescriptor)
                            };
        }
        #endregion
    }
}
