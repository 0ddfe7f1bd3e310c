/*
 * Records showing or hiding a RadEditor toolbar dropdown, then replays the action or emits code
 * for it. The constructor stores the action type and tool name and registers the element as an
 * EditorDropDown. Execute maps Show and Hide to the dropdown's methods. ToCode emits a call whose
 * method name is the action's enum name.
 */
using System;
using Telerik.WebAii.Design.Translators.Html.Common;
using System.ComponentModel;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using System.CodeDom;
using Telerik.WebAii.Controls.Html;
using System.ComponentModel.Design;
using ArtOfTest.Common.Design;
using System.Runtime.Serialization;

namespace Telerik.WebAii.Design.Translators.Html.Editor
{
    /// <summary>
    /// CurrentAction and ToolName are the only data members, so they are what the data contract
    /// carries for the step.
    /// </summary>
    [Serializable()]
    [DataContract(Name = "EditorDropDownAction", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadEditor")]
    public class EditorDropDownAction : RadControlAction
    {
        private EditorSplitButtonActionType currentAction;
        private string toolName;

        public EditorDropDownAction(Element editorDropDown, EditorSplitButtonActionType action, string toolName)
            : base("RadEditorDropDown", editorDropDown)
        {
            currentAction = action;
            this.toolName = toolName;
            // Registers EditorDropDown as the type behind this control name, the same type ToCode
            // names in its InvokeMethod call.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(EditorDropDown));
        }

        public EditorDropDownAction()
            : base()
        {
        }

        /// <summary>
        /// Command action type
        /// </summary>
        [Category("Behavior"),
        DataMember,
        Description("The RadEditor DropDown Action type.")]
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
                // For the FontName tool shown open, the description reads "'FontName' tool ->
                // 'Show'.".
                return string.Format("'{0}' tool -> '{1}'.", toolName, currentAction.ToString());
            }
        }


        public override void Execute(Browser browser)
        {
            EditorDropDown editorDropDown = ControlElement.As<EditorDropDown>();

            // On replay, actions other than Show and Hide leave the dropdown untouched.
            switch (currentAction)
            {
                case EditorSplitButtonActionType.Show:
                    editorDropDown.Show();
                    break;
                case EditorSplitButtonActionType.Hide:
                    editorDropDown.Hide();
                    break;
            }
        }

        public override void ToCode()
        {
            base.ToCode();
            // The enum name becomes the generated method name, so Show emits a Show call and Hide
            // emits a Hide call, matching Execute.
            InvokeMethod(ControlName, typeof(EditorDropDown), true, CurrentAction.ToString());
        }
    }
}
