/*
 * Records clicks on the editor's mode tabs as ChangeMode steps that name the mode picked. The tab
 * anchors are located inside a RadEditor matched by EditorTranslator. The only verification
 * offered is whether a mode tab is selected.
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
    /// <summary>
    /// Translates clicks on the editor mode tabs, found as anchors whose class contains "reMode_",
    /// into ChangeMode steps.
    /// </summary>
    public class EditorModeCommandTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        private IFindExpression[] findExpressions;
        public override IFindExpression[] Locators
        {
            get
            {
                if (this.findExpressions == null)
                {
                    HtmlFindExpression findExp = new HtmlFindExpression("class=~reMode_", "tagname=a");
                    findExpressions = new HtmlFindExpression[] { findExp };
                }
                return findExpressions;
            }
        }

        /// <summary>
        /// Mode tabs are only searched inside an element that EditorTranslator matched.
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
                return typeof(EditorModeCommand);
            }
        }

        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            
            // Any click on a tab records a step, and other command types return false. The target
            // mode is read from the tab's CommandName while recording, so the step replays that
            // same mode.
            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                EditorModeCommand modeTool = translatorLocatorElement.As<EditorModeCommand>();
                String commandName = modeTool.CommandName;
                recordedDescriptor = new EditorModeCommandAction(translatorLocatorElement, EditorActionType.ChangeMode, commandName);
                return true;
            }
            return false;
        }

        #region IVerificationsProvider implementation

        /// <summary>
        /// The single verification checks whether the recorded mode tab is selected.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[]
            {
                typeof(EditorModeCommandSelectedVerificationDescriptor)
            };
        }
        #endregion

        public override Type[] ControlActionTypes
        {
            get
            {
                return new Type[]
                {
                    typeof(EditorModeCommandAction)
                };
            }
        }
    }
}
