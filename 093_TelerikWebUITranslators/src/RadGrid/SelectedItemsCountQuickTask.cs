/*
 * Snapshots how many items are selected in a RadGrid table view and turns that count into an
 * ItemsCountVerificationDescriptor of the Selected kind. Initialize must run before DisplayMessage
 * or GetTask, which both reuse the stored count.
 */
namespace Telerik.Web.UI.Translators.RadGrid {
	using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Design.Exceptions;
    using Telerik.Web.UI.Translators.Common;
    
    
    public class SelectedItemsCountQuickTask : RadControlQuickTask {
        #region Private fields
        private int count;
        #endregion
        #region Public properties
        #endregion
        protected override string DisplayMessage {
            get {
                return string.Format("selected items count is \'{0}\'.", this.count);
            }
        }
        
        public override bool Initialize(Element currentElement) {
            base.Initialize(currentElement, "RadGridTable");
            RadGridTableViewHtmlControl control = currentElement.As<RadGridTableViewHtmlControl>();
            // When row selection is off, Initialize reports false before reading SelectedItems,
            // and count keeps its default of 0.
            if ((control.AllowRowSelection == false)) {
                return false;
            }
            // For example, 3 selected rows make DisplayMessage read "selected items count is
            // '3'.".
            this.count = control.SelectedItems.Count;
            return true;
        }
        
        public override AutomationDescriptor GetTask() {
            return new ItemsCountVerificationDescriptor(this.ControlElement, ItemCountType.Selected, count);
        }
    }
}
