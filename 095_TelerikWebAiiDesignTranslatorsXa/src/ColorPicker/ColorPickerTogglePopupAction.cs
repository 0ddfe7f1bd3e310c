using System;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.ColorPicker
{
    #region Actions

    ///<summary>
    /// Serializable action descriptor class which being used for popup actions.
    ///</summary>  
    [Serializable]
    [DataContract(Name = "RadColorPickerTogglePopupAction")]
    public class ColorPickerTogglePopupAction : RadControlActionDescriptor
    {
        /// <summary>
        /// Holds the open or close direction captured at record time; Execute never reads it, so
        /// replay always toggles.
        /// </summary>
        private OpenCloseActionType actionType;

        ///<summary>
        /// Default constructor.
        ///</summary>
        public ColorPickerTogglePopupAction()
        {

        }

        /// <summary>
        /// Overloaded constructor.
        /// </summary>
        /// <param name="target">The targeted translator element at design-time.</param>
        /// <param name="actionType">The toggle action type.</param>
        public ColorPickerTogglePopupAction(FrameworkElement target, OpenCloseActionType actionType)
            : base("radcolorpicker", typeof(IRadColorPicker), target)
        {
            // Only the constructor and the ActionType setter change this field; the base class
            // receives the "radcolorpicker" tag.
            this.actionType = actionType;
        }

        ///<summary>
        /// The action type value.
        ///</summary>
        [DataDriven]
        [DataMember(Name = "ActionType")]
        [System.ComponentModel.Description("The open/close action type.")]
        [System.ComponentModel.Category("Execution")]
        public OpenCloseActionType ActionType
        {
            get
            {
                return this.actionType;
            }
            set
            {
                this.actionType = value;
                // Raises change notification so property grids and data binding see an edited or
                // data-driven value.
                base.OnPropertyChanged("ActionType");
            }
        }

        ///<summary>
        /// The description for this action.
        ///</summary>
        protected override string Description
        {
            get
            {
                // Uses the enum name in the step text, for example "selector popup 'Open' action."
                return string.Format("selector popup '{0}' action.", this.ActionType.ToString());
            }
        }

        /// <summary>
        /// The execute method.
        /// </summary>
        ///<param name="appHost">Application host.</param>
        public override void Execute(IApplication appHost)
        {
            // Replay toggles whatever the current popup state is, so it matches the recorded Open
            // or Close only if the popup starts in the recorded state.
            IRadColorPicker radColorPicker = this.ControlElement.CastAs<IRadColorPicker>();
            radColorPicker.TogglePopup();
        }

        ///<summary>
        /// Returns the generated code as a string.
        ///</summary>
        public override void ToCode()
        {
            // Generated code calls TogglePopup on the target, the same as Execute, so coded and
            // recorded replay behave alike.
            base.ToCodeTargetInvokeMethod("TogglePopup");
        }
    }
    #endregion
}
