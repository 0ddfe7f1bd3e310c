/*
 * Records and replays a click on the up or down spin button of a RadNumericTextBox. The
 * constructor works out the direction from the clicked button's class attribute and stores it in
 * SpinButtonType. Execute calls SpinUpClick or SpinDownClick on the wrapped control, and ToCode
 * emits a call to the method with the same name. The Up and Down cases in Execute and ToCode must
 * stay in step.
 */
namespace Telerik.Web.UI.Translators.RadInput {
    using System;
	using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common.Design.Exceptions;
    using System.Runtime.Serialization;
    using System.ComponentModel;
    using Telerik.Web.UI.Translators.Common;
    
    
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="NumericSpinAction")]
    public class NumericSpinAction : Telerik.Web.UI.Translators.Common.RadControlAction {
        
        public NumericSpinAction(Element input, Element spinButton) : 
                base("RadNumericTextBox", input) {
            // This is an exact, case-sensitive match against the whole class attribute. Any other
            // value, including an empty attribute or a list such as "riUp x", is recorded as Down.
            this.spinType = (spinButton.GetAttributeValueOrEmpty("class").Equals("riUp") ? Telerik.Web.UI.Translators.RadInput.SpinButtonType.Up : Telerik.Web.UI.Translators.RadInput.SpinButtonType.Down);
            // The control type is registered under ControlName so ControlElement can be wrapped as
            // RadNumericTextBoxHtmlControl in Execute.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadNumericTextBoxHtmlControl));
        }

        public NumericSpinAction() {
        }
        
        private SpinButtonType spinType;
        
        /// <summary>
        /// The button type, either 'Up' or 'Down' spin button.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("The button type, either \'Up\' or \'Down\' spin button.")]
        [System.ComponentModel.CategoryAttribute("Behavior")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SpinButtonType SpinButtonType {
            get {
                return this.spinType;
            }
            set {
                this.spinType = value;
                this.OnPropertyChanged("SpinButtonType");
            }
        }
        
        protected override string Description {
            get {
                // For example, Up gives "Spin button click -> 'Up'", using the enum member's name.
                return string.Format("Spin button click -> \'{0}\'", this.SpinButtonType);
            }
        }
        
        public override void Execute(Browser browser) {
            RadNumericTextBoxHtmlControl inputControl = ControlElement.As<RadNumericTextBoxHtmlControl>();
            // A value other than Up or Down matches no case, and nothing is clicked.
            switch (this.SpinButtonType) {
                case Telerik.Web.UI.Translators.RadInput.SpinButtonType.Up:
                    inputControl.SpinUpClick();
                    return;
                case Telerik.Web.UI.Translators.RadInput.SpinButtonType.Down:
                    inputControl.SpinDownClick();
                    return;
            }
        }
        
        public override void ToCode() {
            base.ToCode();
            // Stays empty when SpinButtonType is neither Up nor Down.
            string methodName = string.Empty;
            switch (this.SpinButtonType) {
                case Telerik.Web.UI.Translators.RadInput.SpinButtonType.Up:
                    methodName = "SpinUpClick";
                    break;

                case Telerik.Web.UI.Translators.RadInput.SpinButtonType.Down:
                    methodName = "SpinDownClick";
                    break;
            }
            // The method names above must match the RadNumericTextBoxHtmlControl methods that
            // Execute calls.
            this.InvokeMethod(ControlName, typeof(RadNumericTextBoxHtmlControl), true, methodName);
        }
    }
}
