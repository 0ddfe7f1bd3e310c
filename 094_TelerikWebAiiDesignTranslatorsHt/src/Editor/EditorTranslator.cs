/*
 * Locates the RadEditor itself and records the actions aimed at the whole editor. A focus event
 * becomes an OnFocus step, and typing becomes a SetHtml step. The other editor translators name
 * this class in their ParentLocators, so their tools are searched inside the element it matches.
 * It also lists the verifications offered on the editor as a whole.
 */
using System;
using System.Windows.Forms;
#region FensaRex-CodeBlock-Begin : EditorTranslator.Usings
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.ProjectModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;
#endregion FensaRex-CodeBlock-End : EditorTranslator.Usings

namespace Telerik.WebAii.Design.Translators.Html.Editor
{
    public class EditorTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        private IFindExpression[] findExpressions;
        public override IFindExpression[] Locators
        {
            get
            {
                if (this.findExpressions == null)
                {
                    // Matches div elements whose class contains "reWrapper", which is the editor's
                    // outer wrapper.
                    HtmlFindExpression findExp = new HtmlFindExpression(
                        "class=~reWrapper", //RadEditor
                        "tagname=div");

                    findExpressions = new HtmlFindExpression[] 
                    {
                        findExp
                    };
                }
                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get
            {
                return typeof(RadEditor);
            }
        }

        /// <summary>
        /// Only the two cases below produce a step. Everything else returns false with a null
        /// descriptor.
        /// </summary>
        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            
            // Focus arrives as an invoked script event whose data is "OnFocus", and it is recorded as
            // an OnFocus step.
            if(command.BrowserCommandType == BrowserCommandType.InvokeEvent && command.Data.ToString().Equals("OnFocus"))
            {
                // Focusing also shows the toolbar on the live page during recording, so that its
                // tools are there to be clicked and recorded next.
                RadEditor rEditor = translatorLocatorElement.As<RadEditor>();
                rEditor.ShowToolBar();
                recordedDescriptor = new EditorAction(translatorLocatorElement, EditorActionType.OnFocus);
                return true;
            }
            
            if (command.BrowserCommandType == BrowserCommandType.SetText)
            {
                // SetText data is expected to be TextTypingInfo. The cast throws if it is
                // anything else.
                String typedText = ((TextTypingInfo)command.Data).TypedText;
                // The typed text is stored as the editor's HTML, so replaying the step sets the
                // content rather than typing it.
                recordedDescriptor = new EditorAction(translatorLocatorElement, EditorActionType.SetHtml, typedText);
                return true;
            }
            return false;
        }

        #region IVerificationsProvider implementation

        /// <summary>
        /// Nine verifications cover text, HTML, selected HTML, full screen, toolbar mode, tool
        /// count, dimensions, mode and whether comments are enabled.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[]
            {
                typeof(EditorTextVerificationDescriptor),
                typeof(EditorHtmlVerificationDescriptor),
                typeof(EditorSelectionHtmlVerificationDescriptor),
                typeof(EditorFullScreenVerificationDescriptor),
                typeof(EditorToolBarModeVerificationDescriptor),
                typeof(EditorToolCountVerificationDescriptor),
                typeof(EditorDimensionsVerificationDescriptor),
                typeof(EditorModeVerificationDescriptor),
                typeof(EditorCommentsEnabledVerificationDescriptor)
            };
        }
        #endregion

        /// <summary>
        /// Only EditorAction is produced by this translator.
        /// </summary>
        public override Type[] ControlActionTypes
        {
            get
            {
                return new Type[]
                {
                    typeof(EditorAction)
                };
            }
        }
    }
}
