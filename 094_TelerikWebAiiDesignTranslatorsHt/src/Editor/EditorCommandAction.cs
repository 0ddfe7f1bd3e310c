/*
 * Records a click on a RadEditor toolbar command, either as a tool applied to selected text or as
 * an action with a type, and replays it or generates code for it. The first constructor marks the
 * step as working on selected text and stores whether the tool was already on; that choice changes
 * only the description. The second constructor stores an action type instead. Execute clicks only
 * for the Click action, while ToCode always generates a Click call.
 */
using System;
using Telerik.WebAii.Design.Translators.Html.Common;
using System.ComponentModel;
using System.CodeDom;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design;
using System.Runtime.Serialization;

namespace Telerik.WebAii.Design.Translators.Html.Editor
{
    /// <summary>
    /// The class carries both the binary Serializable marker and a data contract. Only
    /// CurrentAction and ToolName are DataMember properties, so text, isOn and the selected-text
    /// flag are not part of the contract.
    /// </summary>
    [Serializable()]
    [DataContract(Name = "EditorCommandAction", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadEditor")]
    public class EditorCommandAction : RadControlAction
    {

        private EditorSplitButtonActionType currentAction;
        private string toolName;
        /// <summary>
        /// Set to true only by the text-based constructor. It decides which of the two description
        /// formats is used.
        /// </summary>
        private bool usingSelectedText;
        private string text;
        /// <summary>
        /// True when the tool was already active, which makes the description read as removing the
        /// tool.
        /// </summary>
        private bool isOn;

        public EditorCommandAction(Element editorCommand, string toolName, string text, bool isOn)
            : base("RadEditorCommand", editorCommand)
        {
            this.isOn = isOn;
            this.text = text;
            // This constructor does not set currentAction, so it keeps the enum's default value,
            // and that value decides whether Execute clicks.
            usingSelectedText = true;
            this.toolName = toolName;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(EditorCommand));
        }

        public EditorCommandAction(Element editorCommand, EditorSplitButtonActionType action, string toolName)
            : base("RadEditorCommand", editorCommand)
        {
            currentAction = action;
            this.toolName = toolName;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(EditorCommand));
        }

        public EditorCommandAction()
            : base()
        {
        }

        /// <summary>
        /// Command action type
        /// </summary>
        [Category("Behavior"),
        DataMember,
        Description("The RadEditor Command Action type.")]
        public EditorSplitButtonActionType CurrentAction
        {
            get
            {
                return currentAction;
            }
            set
            {
                currentAction = value;
                OnPropertyChanged("CurrentAction");
            }
        }

        /// <summary>
        /// Editor Tool name
        /// </summary>
        [Category("Behavior"),
        DataMember,
        Description("The Editor tool name.")]
        public string ToolName
        {
            get
            {
                return toolName;
            }
            set
            {
                toolName = value;
                OnPropertyChanged("ToolName");
            }
        }

        protected override string Description
        {
            get
            {
                string actionName;
                if (usingSelectedText)
                {
                    // For toolName "Bold", isOn true and text "abc", the description is "Remove
                    // 'Bold' from the selected text: 'abc'.". With isOn false it is "'Bold' the
                    // selected text: 'abc'.".
                    string actionType = isOn ? "Remove '" + toolName + "' from" : "'" + toolName + "'";
                    string textToApply = string.IsNullOrEmpty(text) ? "empty text" : "the selected text: '" + text + "'";
                    actionName = string.Format("{0} {1}.", actionType, textToApply);
                }
                else
                {
                    // Steps built with an action type pair the tool with the action, for example
                    // "tool 'Bold' -> 'Click'.".
                    actionName = string.Format("tool '{0}' -> '{1}'.", toolName, currentAction.ToString());
                }

                return actionName;
            }
        }


        public override void Execute(Browser browser)
        {
            EditorCommand editorCommand = ControlElement.As<EditorCommand>();

            // On replay, any action other than Click does nothing.
            switch (currentAction)
            {
                case EditorSplitButtonActionType.Click:
                    editorCommand.Click();
                    break;


            }

        }

        public override void ToCode()
        {
            base.ToCode();
            // Generated code calls Click whatever CurrentAction holds.
            InvokeMethod(ControlName, typeof(EditorCommand), true, "Click");
        }
    }
}
