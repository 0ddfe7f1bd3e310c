using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.CodeDom;

using ArtOfTest.WebAii.Design.Execution;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml;
using Controls = Telerik.WebAii.Controls;

namespace Telerik.WebAii.Design.Translators.Xaml.ComboBox
{
    /// <summary>
    /// ToggleDropDown action for RadComboBox.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadComboBoxToggleDropDownAction")]
    public class ComboToggleDropDownAction : RadControlActionDescriptor
    {
        /// <summary>
        /// Used only in the step description; execution always toggles, whatever this value is.
        /// </summary>
        private OpenCloseActionType actionType;

        #region [Constructors]

        public ComboToggleDropDownAction()
        {
        }
        public ComboToggleDropDownAction(FrameworkElement target, OpenCloseActionType actionType)
            : base("radcombobox", typeof(Controls.Xaml.IRadComboBox), (IFrameworkElement)target)
        {
            this.actionType = actionType;
        }

        #endregion

        #region [Properties]

        /// <summary>
        /// Gets or sets the action type value to be used in the test step description only. This is a reference value only: 
        /// for Silverlight, its use is simply to generate an informational representation of the test step in the UI.
        /// </summary>
        [DataMember(Name = "ActionType")]
        [Category("Execution")]
        [Description("The action type value used in the test step description only.")]
        [ReadOnly(true)]
        [DataDriven]
        public OpenCloseActionType ActionType
        {
            get
            {
                return this.actionType;
            }
            // A change notification is raised even when the value does not change.
            set
            {
                this.actionType = value;
                OnPropertyChanged("ActionType");
            }
        }

        protected override string Description
        {
            get
            {
                return string.Format("drop down '{0}' action.", this.ActionType.ToString());
            }
        }

        #endregion

        #region [Execute]

        /// <summary>
        /// Toggles the drop-down from its current state, so replaying against a control in another
        /// state gives the opposite result.
        /// </summary>
        public override void Execute(IApplication appHost)
        {
            Controls.Xaml.IRadComboBox comboControl = this.ControlElement.CastAs<Controls.Xaml.IRadComboBox>();
            comboControl.ToggleDropDown();
        }
        #endregion

        #region [CodeGeneration]

        public override void ToCode()
        {
            this.ToCodeTargetInvokeMethod("ToggleDropDown");
        }

        #endregion
    }
}
