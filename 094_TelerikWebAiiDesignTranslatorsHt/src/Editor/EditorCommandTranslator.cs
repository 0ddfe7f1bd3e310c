/*
 * Turns recorded clicks on RadEditor toolbar buttons into EditorCommandAction steps. It locates
 * buttons only inside an editor that EditorTranslator has already matched. For a formatting toggle
 * such as bold or underline, the step also keeps the editor's selected text and whether the tool
 * was on when it was clicked. Any other command name becomes a plain click step.
 */
using ArtOfTest.WebAii.Controls.HtmlControls;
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
    public class EditorCommandTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        /// <summary>
        /// Built on the first read of Locators and then reused, so every later read returns the
        /// same array.
        /// </summary>
        private IFindExpression[] findExpressions;
        public override IFindExpression[] Locators
        {
            get
            {
                if (this.findExpressions == null)
                {
                    // Matches anchor elements whose class contains "reTool", which is the form of
                    // the editor's toolbar buttons.
                    HtmlFindExpression findExp = new HtmlFindExpression("class=~reTool", "tagname=a");
                    findExpressions = new HtmlFindExpression[] { findExp };
                }
                return findExpressions;
            }
        }

        /// <summary>
        /// A button is only looked for inside an element that EditorTranslator matched as a
        /// RadEditor.
        /// </summary>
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
                return typeof(EditorCommand);
            }
        }

        /// <summary>
        /// Only clicks are recorded, and every click produces a step. Any other command type
        /// returns false with a null descriptor, so this translator does not claim it.
        /// </summary>
        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                EditorCommand commandTool = translatorLocatorElement.As<EditorCommand>();
                String commandName = commandTool.CommandName;
                
                // The command name is tested as a substring of this joined string. For example,
                // "Italic" or "StrikeThrough" matches and takes the toggle branch, while "Undo"
                // does not.
                if ("Bold_Superscript_Subscript_Italic_Underline_StrikeThrough".Contains(commandName))
                {
                    RadEditor rEditor = null;
                    // A one length Parent() operator call does not work in the new Editors (IE and FF have a different structure) :( 
                    // break into 2 and build the element step by step
                    if (!commandTool.IsNonDefaultToolBarMode)
                    {
                        // In the default toolbar mode the editor is reached by walking up from the
                        // tool.
                        rEditor = commandTool.Parent<RadEditor>();
                    }
                    else
                    {
                        // In other toolbar modes the tool is not nested under the editor. The code
                        // instead goes up to the enclosing form and finds the editor's div by the
                        // EditorId the tool reports.
                        HtmlAnchor cmdTool = translatorLocatorElement.As<HtmlAnchor>();
                        HtmlForm rtForm = cmdTool.Parent<HtmlForm>();
                        var node = rtForm.Find.ById<HtmlDiv>(commandTool.EditorId);
                        rEditor = node.BaseElement.As<RadEditor>();
                    }

                    // The selection and the on/off state are read from the live page while
                    // recording, so the step holds the values from the moment of the click.
                    String selectedText = rEditor.SelectionText;
                    bool isOn = commandTool.IsOn;
                    recordedDescriptor = new EditorCommandAction(translatorLocatorElement, commandName, selectedText, isOn);
                }
                else
                {
                    // Commands that are not toggles are stored as a click carrying only the
                    // command name.
                    recordedDescriptor = new EditorCommandAction(translatorLocatorElement, EditorSplitButtonActionType.Click, commandName);
                }
                return true;
            }
            return false;
        }

        #region IVerificationsProvider implementation

        /// <summary>
        /// Lists the checks a user can add on a recorded toolbar button: whether it is enabled and
        /// whether it is on.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[]
            {
                typeof(EditorCommandEnabledVerificationDescriptor),
                typeof(EditorCommandIsOnVerificationDescriptor)
            };
        }
        #endregion

        public override Type[] ControlActionTypes
        {
            get
            {
                return new Type[]
                {
                    typeof(EditorCommandAction)
                };
            }
        }
    }
}
