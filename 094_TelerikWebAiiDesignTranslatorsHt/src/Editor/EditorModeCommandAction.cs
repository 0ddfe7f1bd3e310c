using System;
using Telerik.WebAii.Design.Translators.Html.Common;
using System.ComponentModel;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using Telerik.WebAii.Controls.Html;
using System.CodeDom;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;

namespace Telerik.WebAii.Design.Translators.Html.Editor
{
    /// <summary>
    /// A recorded switch of the editor's mode, for example "'ChangeMode' to 'Html'." Replay and code
    /// both click the mode command.
    /// </summary>
    [Serializable()]
    [DataContract(Name = "EditorModeCommandAction", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadEditor")]
    public class EditorModeCommandAction : RadControlAction
    {

        private EditorActionType currentAction;
        private string modeCommandName;

        /// <summary>
        /// CurrentAction and CommandName are both data-driven, so bound data can change either one
        /// at replay.
        /// </summary>
        public EditorModeCommandAction(ArtOfTest.WebAii.ObjectModel.Element editorCommand, EditorActionType action, string modeCommandName)
            : base("RadEditorModeCommand", editorCommand)
        {
            currentAction = action;
            this.modeCommandName = modeCommandName;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(EditorModeCommand));
        }

        public EditorModeCommandAction()
            : base()
        {
        }

        /// <summary>
        /// Command action type
        /// </summary>
        [Category("Behavior"),
         DataMember,
        DataDrivenAttribute,
        Description("The RadEditor Command Action type.")]
        public EditorActionType CurrentAction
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
        /// Editor mode command name
        /// </summary>
        [Category("Behavior"),
         DataMember,
        DataDrivenAttribute,
        Description("The Editor mode command name.")]
        public string CommandName
        {
            get
            {
                return modeCommandName;
            }
            set
            {
                modeCommandName = value;
                OnPropertyChanged("CommandName");
            }
        }

        protected override string Description
        {
            get
            {
                return string.Format("'{0}' to '{1}'.", currentAction.ToString(), CommandName);
            }
        }

        /// <summary>
        /// Only ChangeMode has an effect, and it is a plain click. Any other action does nothing.
        /// </summary>
        public override void Execute(Browser browser)
        {
            EditorModeCommand editorModeCommand = ControlElement.As<EditorModeCommand>();

            switch (currentAction)
            {
                case EditorActionType.ChangeMode:
                    editorModeCommand.Click();
                    break;

            }
        }

        /// <summary>
        /// Generates code only for ChangeMode, mirroring Execute, so other actions produce no call.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
            switch (currentAction)
            {
                case EditorActionType.ChangeMode:
                    InvokeMethod(ControlName, typeof(EditorModeCommand), true, "Click");
                    break;
            }
        }
    }
}
