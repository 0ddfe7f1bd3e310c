/*
 * Records clicks inside an editor drop-down list body as EditorDropDownBodyAction steps that
 * select an item. The body div is located inside a matched RadEditor. Whether a click counts is
 * decided by the element type of the clicked element's parent, not by the body itself.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using System;

namespace Telerik.WebAii.Design.Translators.Html.Editor
{
    public class EditorDropDownBodyTranslator : RadControlLocator, IActionTranslator
    {
        private IFindExpression[] findExpressions;
        public override IFindExpression[] Locators
        {
            get
            {
                if (this.findExpressions == null)
                {
                    // Matches div elements whose class contains "reDropDownBody".
                    HtmlFindExpression findExp = new HtmlFindExpression("class=~reDropDownBody", "tagname=div");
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
                return typeof(EditorDropDownBody);
            }
        }

        public override Type[] ControlActionTypes
        {
            get
            {
                return new Type[]
                {
                    typeof(EditorDropDownBodyAction)
                };
            }
        }

        /// <summary>
        /// The clicked element can be any descendant of the located body. The located body is what
        /// the step targets, while the captured element only decides whether to record.
        /// </summary>
        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
           
            // break down into pieces for convenience
            Element cmd = (Element)command.Element;
            // The clicked element's parent is used, so a click on text or an image inside an item
            // is judged by the item that wraps it.
            Element parent = cmd.Parent;
            ElementType type = parent.ElementType;

            // The step is recorded only for a click whose parent is an anchor or has element type
            // Other. Any other parent, or any non-click command, returns false.
            if (command.BrowserCommandType == BrowserCommandType.Click && 
                (type == ElementType.Anchor || type == ElementType.Other || type == ElementType.Anchor))
            {
                // The step stores only the SelectItem action type. No item text or index is
                // captured here.
                recordedDescriptor = new EditorDropDownBodyAction(translatorLocatorElement, EditorSplitButtonActionType.SelectItem);
                return true;
            }
            return false;
        }
    }
}
