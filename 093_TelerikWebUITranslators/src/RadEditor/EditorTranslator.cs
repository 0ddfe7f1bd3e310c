using System;

using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Extensibility.Editors;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadEditor
{
    /// <summary>
    /// Locates editor wrappers and supplies verifications. It records no user actions on the
    /// editor.
    /// </summary>
    public class EditorTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        FindParam[] findParams;

        public override FindParam[] Locators
        {
            get
            {
                if (this.findParams == null)
                {
                    // A div whose class matches rade_wrapper marks an editor.
                    FindParam editor = new FindParam(new string[] { "class=~rade_wrapper" });
                    editor.TagName = HtmlDiv.Tag;
                    
                    this.findParams = new FindParam[] { editor };
                }
                
                return this.findParams;
            }
        }

        /// <summary>
        /// Try to translate the passed command to an ActionDescriptor.
        /// </summary>
        /// <param name="translatorLocatorElement">The element identified by the translator locator that caused the engine to trigger a callback to this translator.</param>
        /// <param name="command">The captured command that caused the callback to this translator.</param>
        /// <param name="recordedDescriptor">The result action descriptor.</param>
        /// <returns>True if this translator translated the command, otherwise false.</returns>
        public bool TranslateCommand(Element translatorLocatorElement, CapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;

            // Always returns false, so this translator never produces an action descriptor.
            return false;
        }

        public Type[] GetVerifications()
        {
            return new Type[] { typeof(EditorTextVerificationDescriptor),
                typeof(EditorHtmlVerificationDescriptor), typeof(EditorSelectionHtmlVerificationDescriptor), 
                typeof(EditorFullScreenVerificationDescriptor), typeof(EditorModeVerificationDescriptor) };
        }
    }
}
