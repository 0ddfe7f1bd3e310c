/*
 * Captures whether a RadEditor drop-down is currently on and offers that state as a one-click
 * verification. Initialize wraps the element as a RadEditorDropDownHtmlControl and reads IsOn
 * once. DisplayMessage and GetTask both reuse that snapshot, so Initialize must run before either
 * of them.
 */
namespace Telerik.Web.UI.Translators.RadEditor {
	using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Design.Exceptions;
    using Telerik.Web.UI.Translators.Common;
    
    
    public class EditorDropDownIsOnQuickTask : RadControlQuickTask {
        #region Private fields
        private RadEditorDropDownHtmlControl radEditorDropDown;
        private bool isOn;
        #endregion
        #region Public properties
        #endregion
        protected override string DisplayMessage {
            get {
                // This reads CommandName from the wrapped control. The field is only set in
                // Initialize, so calling this earlier dereferences null.
                return string.Format("{0} {1} On.", this.radEditorDropDown.CommandName, (isOn ? "is" : "is not"));
            }
        }
        
        public override bool Initialize(Element currentElement) {
            base.Initialize(currentElement, "RadEditorDropDown");
            this.radEditorDropDown = currentElement.As<RadEditorDropDownHtmlControl>();
            // The state is read once here, so later changes on the page are not reflected in the
            // message or in the created descriptor.
            isOn = this.radEditorDropDown.IsOn;
            // Always succeeds, whatever the drop-down's state.
            return true;
        }
        
        public override AutomationDescriptor GetTask() {
            return new EditorDropDownIsOnVerificationDescriptor(this.ControlElement, isOn);
        }
    }
}
