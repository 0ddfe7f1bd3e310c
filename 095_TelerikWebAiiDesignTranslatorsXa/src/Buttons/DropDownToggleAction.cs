/*
 * Recordable action that opens or closes a drop-down button. ActionType is stored, serialized
 * under the name "ActionType" and used by Description. Execute calls the control's Toggle method
 * at run time, and ToCode emits a call to the same method in generated code.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Windows.Forms;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Calendar;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Design.Translators.Xaml.Properties;

namespace Telerik.WebAii.Design.Translators.Xaml.Buttons
{
    [Serializable]
    [DataContract(Name="RadDropDownToggleAction")]
    public class DropDownToggleAction : RadControlActionDescriptor
    {
        /// <summary>
        /// Backing field for ActionType. The parameterless constructor leaves it at the enum's
        /// default value.
        /// </summary>
        private OpenCloseActionType actionType;

        public DropDownToggleAction()
        {
        }

        public DropDownToggleAction(FrameworkElement target, OpenCloseActionType actionType) : base("raddropdownbutton", typeof(IRadDropDownButton), target)
        {
            this.actionType = actionType;
        }

        #region Properties

        [Description("The open/close action type.")]
        [Category("Execution")]
        [DataDriven]
        [DataMember(Name="ActionType")]
        public OpenCloseActionType ActionType
        {
          get { return actionType; }
          set
          {
            // The change notification is raised after the field is assigned, so listeners read the
            // new value. Setting the field directly, as the constructor does, raises nothing.
            this.actionType = value;
            this.OnPropertyChanged("ActionType");
          }
        }

        protected override string Description
        {
            get
            {
                // Open reads "drop down 'open' action." and any other value reads "drop down
                // 'close' action.".
                string action = (this.ActionType == OpenCloseActionType.Open) ? "open" : "close";
                return string.Format("drop down '{0}' action.", action);
            }
        }

        #endregion

        #region Methods

        public override void Execute(IApplication appHost)
        {
            IRadDropDownButton radDropDown = ControlElement.CastAs<IRadDropDownButton>();
            radDropDown.Toggle();
        }

        public override void ToCode()
        {
            // Emits an invocation of Toggle on the target, the same method Execute calls on the
            // live control.
            ToCodeTargetInvokeMethod("Toggle");
        }

        #endregion
    }
}
