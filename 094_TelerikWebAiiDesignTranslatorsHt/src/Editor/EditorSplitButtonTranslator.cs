/*
 * Records clicks and events on RadEditor split buttons as EditorSplitButtonAction steps. The split
 * button anchors are located inside a matched editor, whether enabled or disabled. For a click,
 * the translator decides whether the user pressed the button itself or opened its list: a button
 * tool clicked anywhere except its split arrow becomes Click, and everything else becomes Show. An
 * invoked event becomes Hide.
 */
using System;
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

namespace Telerik.WebAii.Design.Translators.Html.Editor
{
    public class EditorSplitButtonTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        private IFindExpression[] findExpressions;
        public override IFindExpression[] Locators
        {
            get
            {
                if (this.findExpressions == null)
                {
                    // Exact class strings, for the enabled form of the split button.
                    HtmlFindExpression findExp1 = new HtmlFindExpression("class=reTool reSplitButton", "tagname=a");
                    // The same for the disabled form, so disabled split buttons are located too.
                    HtmlFindExpression findExp2 = new HtmlFindExpression("class=reTool reSplitButton reTool_disabled", "tagname=a");

                    findExpressions = new HtmlFindExpression[] { findExp1, findExp2 };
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
                return typeof(EditorSplitButton);
            }
        }

        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            // Show is the default. It is kept unless a button tool was clicked outside its arrow,
            // or an event sets Hide.
            EditorSplitButtonActionType actionType = EditorSplitButtonActionType.Show;
            EditorSplitButton splitButton = translatorLocatorElement.As<EditorSplitButton>();
            String commandName = splitButton.CommandName;
            Element capturedEl = command.Element as Element;

            // When SelectedIndex is -1, only "Undo" and "Redo" count as button tools. For any
            // other index every tool does. For example, "Undo" at -1 gives true, while a tool
            // named "ForeColor" at -1 gives false and stays Show.
            bool isButtonTool = splitButton.SelectedIndex == -1 ? commandName == "Undo" || commandName == "Redo" : true;

            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                if (isButtonTool)
                {
                    // A click on the div whose class is exactly "split_arrow" keeps Show. A click
                    // on any other element of a button tool becomes Click.
                    if (capturedEl.ElementType != ElementType.Div || !capturedEl.CssClassAttributeValue.Equals("split_arrow"))
                    {
                        // bug#300571: the tool was recorded incorrectly, as a dropdown container, instead of a button
                        actionType = EditorSplitButtonActionType.Click;
                    }
                }
                recordedDescriptor = new EditorSplitButtonAction(translatorLocatorElement, actionType, commandName);
                return true;
            }
            else if (command.BrowserCommandType == BrowserCommandType.InvokeEvent)
            {
                // Any invoked event is recorded as Hide, whatever its data.
                actionType = EditorSplitButtonActionType.Hide;
                recordedDescriptor = new EditorSplitButtonAction(translatorLocatorElement, actionType, commandName);
                return true;
            }
            // Command types other than Click and InvokeEvent are not handled.
            return false;
        }

        #region IVerificationsProvider implementation

        /// <summary>
        /// These verifications check whether the list is expanded, whether the button is enabled
        /// and on, how many items fit per row, and the item count.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[]
            {
                typeof(EditorSplitButtonExpandedVerificationDescriptor),
                typeof(EditorSplitButtonEnabledVerificationDescriptor),
                typeof(EditorSplitButtonIsOnVerificationDescriptor),
                typeof(EditorSplitButtonItemsPerRowVerificationDescriptor),
                typeof(EditorSplitButtonItemCountVerificationDescriptor)
            };
        }
        #endregion

        public override Type[] ControlActionTypes
        {
            get
            {
                return new Type[]
                {
                    typeof(EditorSplitButtonAction)
                };
            }
        }
    }
}
