/*
 * Defines the recorded step for a RadEditor split button. It keeps the tool's name and an action
 * type, and either replays the action on the live control or emits it as code. Execute maps the
 * action type to a Click, Show or Hide call. ToCode turns the enum name into a method name.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.Serialization;
#region FensaRex-CodeBlock-Begin : EditorSplitButtonAction.Usings
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.ProjectModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;
#endregion FensaRex-CodeBlock-End : EditorSplitButtonAction.Usings

namespace Telerik.WebAii.Design.Translators.Html.Editor
{
    #region FensaRex-CodeBlock-Begin : EditorSplitButtonAction.Class
    [Serializable]
    [DataContract(Name = "EditorSplitButtonAction", Namespace="http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadEditor")]
    public class EditorSplitButtonAction : RadControlAction
    {
        #region Private Fields
        /// <summary>
        /// The action to replay. Only Click, Show and Hide have an effect in Execute.
        /// </summary>
        private EditorSplitButtonActionType currentAction;
        /// <summary>
        /// Used only in the step description. Execute and ToCode do not read it.
        /// </summary>
        private String toolName;
        #endregion Private Fields

        #region Ctor
        /// <summary>
        /// "RadEditorSplitButton" is the base control name. The resulting ControlName is mapped to
        /// EditorSplitButton.
        /// </summary>
        public EditorSplitButtonAction(Element splitButton,
            EditorSplitButtonActionType action, String toolName) 
            : base("RadEditorSplitButton", splitButton)
        {
            this.currentAction = action;
            this.toolName = toolName;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(EditorSplitButton));
        }

        public EditorSplitButtonAction(){}
        #endregion Ctor

        #region Properties
        [Description("The RadEditor DropDown Action type.")]
        [Category("Behavior")]
        [DataMember()]
        public EditorSplitButtonActionType CurrentAction
        {
            get { return currentAction; }
            set 
            { 
                currentAction = value;
                OnPropertyChanged("CurrentAction"); 
            }
        }

        [Description("The Editor tool name.")]
        [Category("Behavior")]
        [DataMember()]
        public String ToolName
        {
            get { return toolName; }
            set 
            { 
                toolName = value;
                OnPropertyChanged("ToolName"); 
            }
        }
        #endregion Properties

        #region Overridden Properties
        protected override String Description
        {
            get 
            {
                // Produces step text such as "'Undo' tool -> 'Click'.".
                return String.Format("'{0}' tool -> '{1}'.", toolName, currentAction.ToString()); 
            }
        }
        #endregion Overridden Properties

        #region Overridden Methods
        public override void Execute(Browser browser)
        {
            EditorSplitButton dd = this.ControlElement.As<EditorSplitButton>();
            // Any action type without a case here makes Execute do nothing.
            switch (currentAction)
            {
                case EditorSplitButtonActionType.Click:
                    dd.Click();
                    break;

                case EditorSplitButtonActionType.Show:
                    // Open the DropDown
                    dd.Show();
                    break;

                case EditorSplitButtonActionType.Hide:
                    // Close a DropDown
                    dd.Hide();
                    break;
            }
        }

        public override void ToCode()
        {
            base.ToCode();
            // The method name is taken from the enum value's name, so Show generates a call to
            // Show() on the EditorSplitButton. Each replayed value therefore needs a method with
            // the same name.
            this.InvokeMethod(this.ControlName, typeof(EditorSplitButton), true, this.currentAction.ToString());
        }
        #endregion Overridden Methods
    }
    #endregion FensaRex-CodeBlock-End : EditorSplitButtonAction.Class
}
