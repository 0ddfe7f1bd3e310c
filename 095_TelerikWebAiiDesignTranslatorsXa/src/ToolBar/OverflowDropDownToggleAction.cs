/*
 * Records the overflow drop-down of a toolbar as a replayable step. The open/close type is stored
 * and serialized, but it is used only in the description text. Execute and ToCode both invoke
 * ToggleOverflowDropDown without checking ActionType, so replay and generated code call the same
 * method.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.ToolBar
{
    [Serializable]
    [DataContract(Name = "RadToolBarOverflowDropDownToggleAction")]
    public class OverflowDropDownToggleAction : RadControlActionDescriptor
    {
        /// <summary>
        /// Serialized as ActionType; read only by Description.
        /// </summary>
        private OpenCloseActionType actionType;

        /// <summary>
        /// Leaves actionType at the enum's default until the data member is assigned.
        /// </summary>
        public OverflowDropDownToggleAction()
        {
        }

        public OverflowDropDownToggleAction(FrameworkElement target, OpenCloseActionType actionType)
            : base("radtoolbar", typeof(IRadToolBar), target)
        {
            this.actionType = actionType;
        }

        [Category("Execution")]
        [Description("The type of the action.")]
        [DataMember(Name = "ActionType")]
        [ReadOnly(true)]
        public OpenCloseActionType ActionType
        {
            get { return actionType; }
            set { actionType = value; }
        }

        protected override string Description
        {
            get
            {
                // The enum value's ToString() result is inserted in quotes, for example "overflow
                // drop down 'X' action." when the stored name is X.
                return string.Format("overflow drop down '{0}' action.", ActionType.ToString());
            }
        }

        public override void Execute(ArtOfTest.WebAii.Silverlight.IApplication appHost)
        {
            // Calls the same toggle whatever ActionType holds.
            ControlElement.CastAs<IRadToolBar>().ToggleOverflowDropDown();
        }

        public override void ToCode()
        {
            // Emits code that invokes the same ToggleOverflowDropDown method that Execute uses.
            base.ToCodeTargetInvokeMethod("ToggleOverflowDropDown");
        }
    }
}
