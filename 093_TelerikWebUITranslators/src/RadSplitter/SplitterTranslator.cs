/*
 * Locates splitter controls for recording and turns drag-and-drop desktop commands on them into
 * recorded splitter actions. The locator comes from the Locator of a newly made
 * RadSplitterHtmlControl, taken once and cached in findParams, so it matches whatever that control
 * type declares. No verifications are offered.
 */
using System;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

using ArtOfTest.WebAii.Controls.HtmlControls;

using Telerik.Web.UI.Translators.Common;


namespace Telerik.Web.UI.Translators.RadSplitter
{
    public class SplitterTranslator : RadControlLocator, IActionTranslator,
                                     IVerificationProvider
    {
        private FindParam[] findParams;
  
        public override FindParam[] Locators
        {
            get
            {
                if (findParams == null)
                {
                    // Built on the first read; later reads return the cached array.
                    CreateLocatorParams();
                }

                return findParams;
            }
        }

        public bool TranslateCommand(Element translatorLocatorElement, CapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            translatorLocatorElement.As<RadSplitterHtmlControl>();
            recordedDescriptor = null;

            // Only DragDrop desktop commands are recorded; all others return false with a null
            // descriptor.
            if (command.CommandType.DesktopCommandType == DesktopCommandType.DragDrop)
            {
                recordedDescriptor = new SplitterAction(translatorLocatorElement, "DragDrop", 1, 2);
                return true;
            }

            return false;
        }

        public Type[] GetVerifications()
        {
            return new Type[] { };
        }


        #region Helper methods

        void CreateLocatorParams()
        {
            RadSplitterHtmlControl control = new RadSplitterHtmlControl();
            // The cast reaches the Locator that the base Control type exposes.
            findParams = new FindParam[] { ((ArtOfTest.WebAii.Controls.Control)control).Locator };
        }

        #endregion
    }
}
