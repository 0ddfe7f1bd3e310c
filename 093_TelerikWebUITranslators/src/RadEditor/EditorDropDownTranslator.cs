namespace Telerik.Web.UI.Translators.RadEditor {
    using System;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Execution;
    using ArtOfTest.WebAii.Design.Extensibility;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Design.Translation;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.TestAttributes;
    using Telerik.Web.UI.Translators.Common;
    
    
    /// <summary>
    /// Recognizes editor toolbar drop-downs while recording. It turns clicks on them into a show
    /// action and offers their verifications.
    /// </summary>
    public class EditorDropDownTranslator : RadControlLocator, IActionTranslator, IVerificationProvider {
        
        private FindParam[] findParams;
        
        /// <summary>
        /// Gets the FindParam array that can be used to find elements that this translator is intended to translate.
        /// </summary>
        public override FindParam[] Locators {
            get {
                // The locator array is built once on first use and then reused.
                if ((this.findParams == null)) {
                    FindParam findDropDown = new FindParam(new string[] {
                                    "class=rade_dropdown"});
                    findDropDown.TagName = "a";
                    this.findParams = new FindParam[] {
                            findDropDown};
                }
                return this.findParams;
            }
        }
        
        /// <summary>
        /// Gets an array of control types that this locator needs its direct parent to found
        /// before proceeding with the search. Override this to add a parent constraint 
        /// for this translator.
        /// </summary>
        public override Type[] ParentLocators {
            get {
                // Drop-downs are only searched for after an editor has been found as their direct
                // parent.
                return new Type[] {
                        typeof(EditorTranslator)};
            }
        }
        
        /// <summary>
        /// Only click commands are translated. Every other command type returns false with a null
        /// descriptor, so other translators can handle it.
        /// </summary>
        public bool TranslateCommand(Element translatorLocatorElement, CapturedCommand command, out ActionDescriptor recordedDescriptor) {
            recordedDescriptor = null;
            // The wrapper result is discarded, so this line only performs the As conversion.
            translatorLocatorElement.As<RadEditorDropDownHtmlControl>();
            if ((command.CommandType.BrowserCommandType == BrowserCommandType.Click)) {
                recordedDescriptor = new EditorDropDownAction(translatorLocatorElement, RadEditorDropDownAction.Show);
                return true;
            }
            return false;
        }

        public Type[] GetVerifications()
        {
            return new Type[] { typeof(EditorDropDownEnabledVerificationDescriptor),
                                typeof(EditorDropDownIsOnVerificationDescriptor) };
        }
    }
}
