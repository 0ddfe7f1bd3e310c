namespace Telerik.Web.UI.Translators.RadEditor
{
    using System;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Execution;
    using ArtOfTest.WebAii.Design.Extensibility;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Design.Translation;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.Web.UI.Translators.Common;

    /// <summary>
    /// Translator that translates actions and verifications for RadEditor's dialog mode command instance.
    /// </summary>
    public class EditorModeCommandTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        /// Mode command locators.
        FindParam[] findParams;

        #region Translator locators
        public override FindParam[] Locators
        {
            get
            {
                if (this.findParams == null)
                {
                    // This matches anchors whose class contains "rade_mode_", the editor's
                    // mode-switch links.
                    FindParam editorModeLocator = new FindParam(new string[] { "class=~rade_mode_" });
                    editorModeLocator.TagName = "a";

                    this.findParams = new FindParam[] { editorModeLocator };
                }

                return this.findParams;
            }
        }

        public override Type[] ParentLocators
        {
            get
            {
                return new Type[] { typeof(EditorTranslator)};
            }
        }
        #endregion

        #region IActionTranslator Members

        /// <summary>
        /// Translates actions.
        /// </summary>
        /// <param name="translatorLocatorElement">Locator element</param>
        /// <param name="command">Command to translate.</param>
        /// <param name="recordedDescriptor">Translated action.</param>
        /// <returns>True if the translation was succesful; otherwise - false.</returns>
        public bool TranslateCommand(Element translatorLocatorElement, CapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            //
            // translatorLocatorElement is a wrapper over the actual DOM element that corresponds to the element found using
            // either the Locators property of this translator or the specific Find instance provided by the base Translator
            // class.
            //
            // command is the raw command that was captured and through which we can find many details about the exact
            // developer interaction
            //
            // recordedDescriptor is the result of our work as it will define the automatically generated code to be added
            // to the configured public test method in your test project.
            //
            translatorLocatorElement.As<RadEditorModeCommandHtmlControl>();
            recordedDescriptor = null;

            // Any click on a mode link is recorded as ChangeMode; other command types are not
            // translated.
            if (command.CommandType.BrowserCommandType == BrowserCommandType.Click)
            {
                // Default case:
                recordedDescriptor = new EditorModeCommandAction(translatorLocatorElement, RadEditorAction.ChangeMode);
                return true;
            }

            return false;
        }

        #endregion

        #region IVerificationProvider
        
        public System.Type[] GetVerifications()
        {
            return new System.Type[] { typeof(EditorModeCommandSelectedVerificationDescriptor) };
        }

        #endregion
    }
}
