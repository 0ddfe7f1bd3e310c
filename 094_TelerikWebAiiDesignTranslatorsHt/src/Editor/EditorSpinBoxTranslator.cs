/*
 * Records actions on the RadEditor spin box. A click on one of its arrow anchors becomes an
 * EditorSpinBoxAction, and typing into it becomes an EditorSpinBoxSetTextAction. The spin box is a
 * table located inside a matched editor. Which arrow was clicked is decided from the exact class
 * of the clicked element.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using System;

namespace Telerik.WebAii.Design.Translators.Html.Editor
{
    public class EditorSpinBoxTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        private IFindExpression[] findExpressions;
        public override IFindExpression[] Locators
        {
            get
            {
                if (this.findExpressions == null)
                {
                    // Matches table elements whose class is exactly "reSpinBox".
                    HtmlFindExpression findExp = new HtmlFindExpression("class=reSpinBox", "tagname=table");
                    findExpressions = new HtmlFindExpression[] { findExp };
                }
                return findExpressions;
            }
        }

        public override Type[] ParentLocators
        {
            get
            {
                return new Type[] { typeof(EditorTranslator) };
            }
        }

        public override Type ControlType
        {
            get
            {
                return typeof(EditorSpinBox);
            }
        }

        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            // The captured element is the one actually clicked or typed into, which sits inside
            // the located table.
            Element capturedEl = command.Element as Element;

            // Only a click on an anchor can be an arrow. A click on any other element skips both
            // branches and returns false.
            if (command.BrowserCommandType == BrowserCommandType.Click && 
                capturedEl.ElementType == ElementType.Anchor)
            {
                // The class is compared as an exact string. An anchor whose class is anything
                // other than these two values is not recorded and falls through to return false.
                if ("reSpinBoxIncrease".Equals(capturedEl.CssClassAttributeValue))
                {
                    recordedDescriptor = new EditorSpinBoxAction(translatorLocatorElement, EditorSpinBoxActionType.Increase);
                    return true;
                }
                else if ("reSpinBoxDecrease".Equals(capturedEl.CssClassAttributeValue))
                {
                    recordedDescriptor = new EditorSpinBoxAction(translatorLocatorElement, EditorSpinBoxActionType.Decrease);
                    return true;
                }
            }
            else if (command.BrowserCommandType == BrowserCommandType.SetText)
            {
                // Typing anywhere in the spin box records the typed text. The command data is cast
                // to TextTypingInfo.
                recordedDescriptor = new EditorSpinBoxSetTextAction(translatorLocatorElement, ((TextTypingInfo)command.Data).TypedText);
                return true;
            }
            // Reached for non-arrow clicks, for arrow anchors with another class, and for any
            // other command type.
            return false;
        }

        #region IVerificationsProvider implementation

        /// <summary>
        /// The only verification offered is on the spin box value.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[]
            {
                typeof(EditorSpinBoxValueVerificationDescriptor)
            };
        }
        #endregion

        public override Type[] ControlActionTypes
        {
            get
            {
                return new Type[]
                {
                    typeof(EditorSpinBoxAction),
                    typeof(EditorSpinBoxSetTextAction)
                };
            }
        }
    }
}
