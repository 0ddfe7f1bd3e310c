/*
 * Records a hide or close of a RadToolTip for playback. The translator creates it with the tooltip
 * element and a hide type. Execute and the generated code always call Hide, so ActionType affects
 * only the description shown to the user.
 */
using System;
using System.ComponentModel;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Design;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;


namespace Telerik.WebAii.Design.Translators.Html.ToolTip
{
    [Serializable]
    [DataContract(Name = "ToolTipAction", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadToolTip")]
    public class ToolTipHideAction : RadControlAction
    {
        ToolTipHideType actionType;

        public ToolTipHideAction(Element tooltip, ToolTipHideType actionType)
            : base(tooltip)
        {
            this.actionType = actionType;

            // Mapping the control name to RadToolTip lets ControlElement be read as a RadToolTip
            // in Execute.
            base.TargetsCustomControlTypes.Add(base.ControlName, typeof(RadToolTip));
        }

        /// <summary>
        /// Leaves actionType at its default and registers no custom control type.
        /// </summary>
        public ToolTipHideAction() { }

        [Category("Behavior")]
        [DataMember]
        [Description("The ToolTip hide action type -- either 'Hide' (mouse out) or 'Close' (manually).")]
        [ReadOnly(true)]
        public ToolTipHideType ActionType
        {
            get { return actionType; }
            set
            {
                this.actionType = value;
                OnPropertyChanged("ActionType");
            }
        }

        protected override string Description
        {
            // e.g. "'Close' the tool tip." for a close-button click.
            get { return string.Format("'{0}' the tool tip.", this.ActionType); }
        }

        public override void Execute(Browser browser)
        {
            // Both Hide and Close replay through the same Hide call.
            ControlElement.As<RadToolTip>().Hide();
        }

        public override void ToCode()
        {
            base.ToCode();
            // Emits a Hide call on the control after the base code.
            this.InvokeMethod(this.ControlName, typeof(RadToolTip), true, "Hide");
        }
    }
}
