/*
 * Records a click on a rich text editor spin box together with whether it was an increase or a
 * decrease. CurrentAction is stored and shown in the step description, but Execute only uses it to
 * decide whether to click: Increase and Decrease both click the same recorded element.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Exceptions;

namespace Telerik.Web.UI.Translators.RadEditor
{
    [Serializable]
    [DataContract(Name = "EditorSpinBoxAction")]
    public class EditorSpinBoxAction : RadControlAction
    {
        private RadEditorSpinBoxAction currentAction;

        /// <summary>
        /// Passes "RadEditorSpinBox" as the control name for the base action.
        /// </summary>
        public EditorSpinBoxAction(Element editorSpinBox, RadEditorSpinBoxAction currentAct)
            : base("RadEditorSpinBox", editorSpinBox)
        {
            this.currentAction = currentAct;
        }

        public EditorSpinBoxAction()
        { }

        /// <summary>
        /// Read-only in the property grid, so the direction stays as recorded.
        /// </summary>
        [ReadOnly(true)]
        [Category("Behavior")]
        [Description("The RadEditor SpinBox Action type.")]
        [DataDriven()]
        [DataMember(Name="CurrentAction")]
        public RadEditorSpinBoxAction CurrentAction
        {
            set
            {
                this.currentAction = value;
                OnPropertyChanged("CurrentAction");
            }
            get
            {
                return this.currentAction;
            }
        }

        protected override string Description
        {
            get
            {
                // Uses the enum name, for example SpinBox Action -> 'Increase'.
                return String.Format("SpinBox Action -> '{0}'", this.currentAction.ToString());
            }
        }

        public override void Execute(Browser browser)
        {
            RadEditorSpinBoxHtmlControl editorSpinBox = this.ControlElement.As<RadEditorSpinBoxHtmlControl>();
            switch (currentAction)
            {
                case RadEditorSpinBoxAction.Increase:
                    editorSpinBox.Click();
                    break;
                case RadEditorSpinBoxAction.Decrease:
                    editorSpinBox.Click();
                    break;
                // Any other value performs no interaction, and Execute returns normally.
                default:
                    break;
            }
        }
    }
}
