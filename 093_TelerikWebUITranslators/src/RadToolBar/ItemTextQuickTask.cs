/*
 * Snapshots a RadToolBar item's text and offers a ToolBarItemTextVerificationDescriptor expecting
 * that text. Initialize must run before DisplayMessage or GetTask, which read the stored value.
 */
namespace Telerik.Web.UI.Translators.RadToolBar {
	using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Design.Exceptions;
    using Telerik.Web.UI.Translators.Common;
    
    
    public class ItemTextQuickTask : RadControlQuickTask {
        #region Private fields
        private string itemText;
        #endregion
        #region Public properties
        #endregion
        protected override string DisplayMessage {
            get {
                // For example, text "Save" gives "text is 'Save'".
                return string.Format("text is \'{0}\'", this.itemText);
            }
        }
        
        public override AutomationDescriptor GetTask() {
            return new ToolBarItemTextVerificationDescriptor(this.ControlElement, itemText);
        }
        
        public override bool Initialize(Element currentElement) {
            base.Initialize(currentElement, "RadToolBarItem");
            RadToolBarItemHtmlControl control = currentElement.As<RadToolBarItemHtmlControl>();
            this.itemText = control.Text;
            // Initialize reports false when Text is null or empty. The value is still stored in
            // itemText.
            return (string.IsNullOrEmpty(this.itemText) == false);
        }
    }
}
