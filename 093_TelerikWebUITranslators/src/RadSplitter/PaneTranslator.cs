/*
 * Recognizes splitter pane elements by reusing the locator of RadPaneHtmlControl. That locator is
 * built lazily on first access and cached. A captured desktop drag-drop on a pane becomes a
 * SplitterAction. Any other command is left untranslated, and no verifications are offered.
 */
using System;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Controls;
using System.Security.Permissions;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadSplitter
{
    public class PaneTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        private FindParam[] findParams;

        #region Locators && ParentLocators

        public override FindParam[] Locators
        {
            get
            {
                // The array is built once, on first access, and the same instance is returned
                // afterwards.
                if (findParams == null)
                {
                    CreateLocatorParams();
                }
                return findParams;
            }
        }

        #endregion Locators && ParentLocators
        
        #region ActionTranslator

        public bool TranslateCommand(Element translatorLocatorElement,
                                        CapturedCommand command,
                                        out ActionDescriptor recordedDescriptor)
        {
            RadPaneHtmlControl dummy = translatorLocatorElement.As<RadPaneHtmlControl>();
            // Cleared before branching, so a false return always leaves the out parameter null.
            recordedDescriptor = null;
            // Only desktop drag-drop commands are translated here.
            if (command.CommandType.DesktopCommandType == DesktopCommandType.DragDrop)
            {
                recordedDescriptor = new SplitterAction(translatorLocatorElement, "DragDrop", 1, 2);
                return true;
            }

            return false;
        }
        #endregion ActionTranslator

        #region IVerificationProvider

        public Type[] GetVerifications()
        {
            // An empty array means panes offer no verifications.
            return new Type[] 
            {
            };
        }
        #endregion IVerificationProvider

        #region Private methods

        private void CreateLocatorParams()
        {
            // What we want to achieve is to identify this control using the same FindParam that it uses for its Locator property.
            RadPaneHtmlControl control = new RadPaneHtmlControl();

            // Taking the locator from a fresh control keeps this translator and the control
            // wrapper matching the same elements.
            findParams = new FindParam[] { control.Locator };
        }
        #endregion
    }
}
