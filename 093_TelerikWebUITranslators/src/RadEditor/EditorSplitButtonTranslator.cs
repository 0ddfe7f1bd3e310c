/*
 * Matches the editor's split-button anchors during recording and lists the verifications offered
 * on them. The Locators getter builds its find parameters once and caches them in findParams. It
 * matches a tags with the split-button class value, both with and without the disabled class, so
 * that enabled and disabled buttons are both located. ParentLocators ties this locator to elements
 * found under an EditorTranslator.
 */
using System;
using System.Xml.Serialization;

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


namespace Telerik.Web.UI.Translators.RadEditor
{
    public class EditorSplitButtonTranslator : RadControlLocator, IActionTranslator,
                                               IVerificationProvider
    {
        private FindParam[] findParams;

        public override FindParam[] Locators
        {
            get
            {
                // Built on the first read and reused, so every later read returns the same array
                // instance.
                if (findParams == null)
                {
                    FindParam param1 = new FindParam(new string[] { "class=rade_tool rad_splitbutton" });
                    param1.TagName = "a";

                    // The disabled button's class value carries one more class, so it needs its
                    // own pattern next to the enabled one; without it a disabled button would not
                    // be located.
                    FindParam param2 = new FindParam(new string[] { "class=rade_tool rad_splitbutton rade_tool_disabled" });
                    param2.TagName = "a";

                    findParams = new FindParam[] { param1, param2 };
                }

                return findParams;
            }
        }

        public override Type[] ParentLocators
        {
            get { return new Type[] { typeof(EditorTranslator) }; }
        }

        public override string Name
        {
            get { return "RadEditorCommand"; }
        }

        public bool TranslateCommand(Element translatorLocatorElement,
                                     CapturedCommand command,
                                     out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;

            switch (command.CommandType.BrowserCommandType)
            {
            }

            return false;
        }

        public Type[] GetVerifications()
        {
            // Three descriptor types are offered for a located split button: expanded, enabled and
            // on state.
            return new Type[] { typeof(EditorSplitButtonIsExpandedVerificationDescriptor),
                                typeof(EditorSplitButtonEnabledVerificationDescriptor),
                                typeof(EditorSplitButtonIsOnVerificationDescriptor)         
            };
        }

    }
}
