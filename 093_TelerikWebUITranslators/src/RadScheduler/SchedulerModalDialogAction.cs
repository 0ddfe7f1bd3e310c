/*
 * Replays a click inside a RadScheduler modal dialog: either one of two option radio buttons, or
 * the OK or Cancel anchor. The constructor stores ActionType and registers the matching control
 * type: HtmlInputRadioButton for the options and HtmlAnchor for OK and Cancel. Description is
 * chosen from ActionType. Execute and ToCode, however, branch on the element's ElementType, so the
 * recorded element's type decides what is clicked and what code is generated.
 */
namespace Telerik.Web.UI.Translators.RadScheduler {
    using System;
	using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Design.Exceptions;
    using System.Runtime.Serialization;
    using System.ComponentModel;
    using Telerik.Web.UI.Translators.Common;
    
    
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SchedulerModalDialogAction")]
    public class SchedulerModalDialogAction : Telerik.Web.UI.Translators.Common.RadControlAction {
        
        public SchedulerModalDialogAction(Element targetElement, ModalDialogActionType actionType) : 
                base(targetElement) {
            this.type = actionType;
            // A value not listed below registers no control type.
            switch (actionType) {
                case ModalDialogActionType.Option1Check:
                    this.TargetsCustomControlTypes.Add(ControlName, typeof(HtmlInputRadioButton));
                    break;
                case ModalDialogActionType.Option2Check:
                    this.TargetsCustomControlTypes.Add(ControlName, typeof(HtmlInputRadioButton));
                    break;
                case ModalDialogActionType.OkClick:
                    this.TargetsCustomControlTypes.Add(ControlName, typeof(HtmlAnchor));
                    break;
                case ModalDialogActionType.CancelClick:
                    this.TargetsCustomControlTypes.Add(ControlName, typeof(HtmlAnchor));
                    break;
            }
        }

        public SchedulerModalDialogAction() {
        }
        
        private ModalDialogActionType type;
        
        /// <summary>
        /// Gets or sets the modal dialog action type.
        /// </summary>
        [System.ComponentModel.ReadOnlyAttribute(true)]
        [System.ComponentModel.DescriptionAttribute("Gets or sets the modal dialog action type.")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.ComponentModel.CategoryAttribute("Behavior")]
        public ModalDialogActionType ActionType {
            get {
                return this.type;
            }
            set {
                this.type = value;
                this.OnPropertyChanged("ActionType");
            }
        }
        
        protected override string Description {
            get {
                switch (this.ActionType) {
                    case ModalDialogActionType.OkClick:
                        // Format is given no arguments, so the text comes back unchanged.
                        return string.Format("modal dialog: Click -> OK");
                    case ModalDialogActionType.CancelClick:
                        return string.Format("modal dialog: Click -> Cancel");
                    case ModalDialogActionType.Option1Check:
                        return string.Format("modal dialog: Options -> 1");
                    case ModalDialogActionType.Option2Check:
                        return string.Format("modal dialog: Options -> 2");
                    // Reached for any ActionType value that has no case above.
                    default:
                        return "unknown operation";
                }
            }
        }
        
        public override void Execute(Browser browser) {
            HtmlControl htmlControl = ControlElement.As<HtmlControl>();
            // Button elements are clicked as anchors and RadioButton elements as radio inputs. Any
            // other element type does nothing.
            switch (ControlElement.ElementType) {
                case (ElementType.Button):
                    HtmlAnchor htmlAnchor = ControlElement.As<HtmlAnchor>();
                    htmlAnchor.Click();
                    break;
                case (ElementType.RadioButton):
                    HtmlInputRadioButton htmlInputRadioButton = ControlElement.As<HtmlInputRadioButton>();
                    htmlInputRadioButton.Click();
                    break;
            }
        }
        
        public override void ToCode() {
            base.ToCode();
            // This switch mirrors the one in Execute, so each ElementType generates the same click
            // that Execute performs.
            switch (ControlElement.ElementType) {
                case (ElementType.Button):
                    this.InvokeMethod(ControlName, typeof(HtmlAnchor), true, "Click");
                    break;
                case (ElementType.RadioButton):
                    this.InvokeMethod(ControlName, typeof(HtmlInputRadioButton), true, "Click");
                    break;
            }
        }
    }
}
