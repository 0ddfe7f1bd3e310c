using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Windows.Forms;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadEditor
{
    /// <summary>
    /// Represents a RadEditor drop down action descriptor.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract(Name = "EditorDropDownAction")]
    public class EditorDropDownAction : RadControlAction
    {
        /// <summary>
        /// Chooses what happens on replay: Show or Hide. Any other value does nothing.
        /// </summary>
        private RadEditorDropDownAction currentAction;

        /// <summary>
        /// Initializes a new instance of the <see cref="EditorDropDownAction"/> class.
        /// </summary>
        /// <param name="editorDropDown">The RadEditor drop down element.</param>
        /// <param name="currentAct">The current action for the drop down action.</param>
        public EditorDropDownAction(Element editorDropDown, RadEditorDropDownAction currentAct)
            : base(
            "RadEditorDropDown", editorDropDown)
        {
            this.currentAction = currentAct;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditorDropDownAction"/> class.
        /// </summary>
        public EditorDropDownAction()
            : base()
        { }

        /// <summary>
        /// The current action of the RadEditor dropdown.
        /// </summary>
        [Description("The RadEditor DropDown Action type.")]
        [System.Runtime.Serialization.DataMember]
        public RadEditorDropDownAction CurrentAction
        {
            get { return currentAction; }
            set
            {
                currentAction = value;
                OnPropertyChanged("CurrentAction");
            }
        }

        #region Overrides

        protected override string Description
        {
            // Calls ToString on an enum, so this is safe even on an instance built with the
            // parameterless constructor. In that case it shows the enum's default member.
            get { return string.Format("Editor Drop Down Action -> '{0}'", this.currentAction.ToString()); }
        }

        public override void Execute(Browser browser
            )
        {
            RadEditorDropDownHtmlControl current = ControlElement.As<RadEditorDropDownHtmlControl>();
            switch (currentAction)
            {
                case RadEditorDropDownAction.Show:
                    current.Show();
                    break;
                case RadEditorDropDownAction.Hide:
                    current.Hide();
                    break;
            }
        }
        #endregion
    }
}
