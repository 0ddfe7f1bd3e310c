/*
 * Records clicks on RadEditor drop-down tools, such as list-style pickers, as EditorDropDownAction
 * steps that open the drop-down. The anchor is found inside a matched editor through a find
 * expression with a hierarchy constraint. The tool's command name is kept on the step. It also
 * offers five verifications for the tool's state and contents.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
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
    public class EditorDropDownTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        private IFindExpression[] findExpressions;
        public override IFindExpression[] Locators
        {
            get
            {
                if (this.findExpressions == null)
                {
                    // Matches anchors whose class is exactly "reDropdown". Unlike "=~", the "="
                    // form does not accept a class that merely contains that value.
                    HtmlFindExpression findExp1 = new HtmlFindExpression("class=reDropdown", "tagname=a");
                    HtmlFindExpression findExp2 = new HtmlFindExpression("tagname=li");
                    // Ties the anchor to an li element at hierarchy offset -1, one level up, so
                    // reDropdown anchors outside such a list item are not located.
                    findExp1.AddHierarchyConstraint(new HierarchyConstraint(findExp2, -1));

                    findExpressions = new HtmlFindExpression[] { findExp1 };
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
                return typeof(EditorDropDown);
            }
        }

        /// <summary>
        /// Any click on the tool is recorded. Other command types return false and leave the
        /// descriptor null.
        /// </summary>
        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                EditorDropDown dropDownTool = translatorLocatorElement.As<EditorDropDown>();
                String commandName = dropDownTool.CommandName;
                // The click is stored as Show, so replaying the step opens the drop-down. It does
                // not choose an item.
                recordedDescriptor = new EditorDropDownAction(translatorLocatorElement, EditorSplitButtonActionType.Show, commandName);
                return true;
            }
            return false;
        }

        #region IVerificationsProvider implementation

        /// <summary>
        /// The verifications cover the enabled state, the on state, the item count, the current
        /// value and whether the list is expanded.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[]
            {
                typeof(EditorDropDownEnabledVerificationDescriptor),
                typeof(EditorDropDownIsOnVerificationDescriptor),
                typeof(EditorDropDownItemCountVerificationDescriptor),
                typeof(EditorDropDownValueVerificationDescriptor),
                typeof(EditorDropDownExpandedVerificationDescriptor)
            };
        }
        #endregion

        public override Type[] ControlActionTypes
        {
            get
            {
                return new Type[]
                {
                    typeof(EditorDropDownAction)
                };
            }
        }
    }
}
