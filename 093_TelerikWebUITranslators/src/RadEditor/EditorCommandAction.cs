using System;
using System.Globalization;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadEditor
{
    /// <summary>
    /// Holds state on all aspects for a single Telerik<sup>Â®</sup> ASP.NET AJAX <b>RadEditor</b> HtmlControl 
    /// to be used for executing the specified Action.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract(Name="EditorCommandAction")]
    public class EditorCommandAction
    : RadControlAction
    {
        /// <summary>
        /// Serialized through the CurrentAction data member, so the action replays after the
        /// recording is loaded again.
        /// </summary>
        private RadEditorCommandAction currentAction;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="editorCommand">The editor command element.</param>
        /// <param name="currentAct">The action to perform.</param>
        public EditorCommandAction(Element editorCommand,
          RadEditorCommandAction currentAct)
          : base("RadEditorCommand", editorCommand)
        {
            this.currentAction = currentAct;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        // Empty constructor is needed for serialization; do not delete.
        public EditorCommandAction()
        {
        }

        /// <summary>
        /// Gets or sets the RadEditor Command Action type.
        /// </summary>
        [System.ComponentModel.Description("The RadEditor Command Action type.")]
        [System.Runtime.Serialization.DataMember]
        public RadEditorCommandAction CurrentAction
        {
            get
            {
                return this.currentAction;
            }
            set
            {
                currentAction = value;
                OnPropertyChanged("CurrentAction");
            }
        }

        /// <summary>
        /// Descriptor Description.
        /// </summary>
        protected override string Description
        {
            get
            {
                // Example: Editor Command Action -> 'Click'.
                return String.Format(CultureInfo.CurrentCulture, 
                  "Editor Command Action -> '{0}'", this.currentAction.ToString());
            }
        }

        /// <summary>
        /// Execute action.
        /// </summary>
        /// <param name="browser">The target browser.</param>
        public override void Execute(Browser browser)
        {
            RadEditorCommandHtmlControl element = ControlElement.As<RadEditorCommandHtmlControl>();

            // Only Click performs anything; any other value runs without effect and without an
            // error.
            switch (this.currentAction)
            {
                case RadEditorCommandAction.Click:
                    element.Click();
                    break;
                default:
                    break;
            }
        }
    }
}
