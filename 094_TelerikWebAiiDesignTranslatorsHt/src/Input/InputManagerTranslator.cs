/*
 * Recognizes text boxes and text areas whose class attribute matches RadInputMgr and records
 * typing in them as a TypeInputTextAction marked as input-manager. Locators is built once and
 * cached, TranslateCommand handles only SetText commands, and GetVerifications offers the two
 * verifications available for these boxes.
 */
using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html.Design;
using ArtOfTest.WebAii.Design.Extensibility;

namespace Telerik.WebAii.Design.Translators.Html.Input
{
    /// <summary>
    /// Translator class for RadInput control extender by RadInputManager.
    /// </summary>
    public class InputManagerTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        private IFindExpression[] findExpressions;

        /// <inheritdoc/>
        public override IFindExpression[] Locators
        {
            get
            {
                // The two find expressions are built on first access and reused afterwards. They
                // differ only in tag name, so both single-line inputs and multi-line textareas are
                // matched.
                if (findExpressions == null)
                {
                    HtmlFindExpression searchRadInputTextBox = new HtmlFindExpression("class=~RadInputMgr", "tagname=input");
                    HtmlFindExpression searchRadInputTextAreaBox = new HtmlFindExpression("class=~RadInputMgr", "tagname=textarea");
                    findExpressions = new HtmlFindExpression[] { searchRadInputTextBox, searchRadInputTextAreaBox };
                }
                return findExpressions;
            }
        }

        /// <inheritdoc/>
        public override Type ControlType
        {
            get
            {
                return typeof(RadInputManagerTextBox);
            }
        }

        /// <inheritdoc/>
        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command,
            out ActionDescriptor recordedDescriptor)
        {
            // The out parameter has to be set on every path; null goes with a false return.
            recordedDescriptor = null;

            if (command.BrowserCommandType == BrowserCommandType.SetText)
            {
                // The third argument, true, makes the action target RadInputManagerTextBox, and
                // its ToCode then emits Clear and TypeText calls on that type. The cast expects
                // SetText commands to carry TextTypingInfo data.
                recordedDescriptor = new TypeInputTextAction(translatorLocatorElement,
                    ((TextTypingInfo)command.Data).TypedText, true);
                return true;
            }

            // Clicks and any other command types are not translated for input-manager boxes.
            return false;
        }

        /// <inheritdoc/>
        public Type[] GetVerifications()
        {
            return new Type[]{typeof(InputManagerTextVerificationDescriptor),
                typeof(InputStateVerificationDescriptor)};
        }
    }
}
