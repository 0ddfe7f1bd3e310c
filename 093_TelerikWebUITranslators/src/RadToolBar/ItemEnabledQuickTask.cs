/*
 * Snapshots a RadToolBar item's enabled state and its index, and offers a
 * ToolBarItemStateVerificationDescriptor of the Enabled kind. GetTask appears before Initialize in
 * the class, but it relies on the values that Initialize stores.
 */
namespace Telerik.Web.UI.Translators.RadToolBar {
    using System;
	using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Design.Exceptions;
    using Telerik.Web.UI.Translators.Common;
    
    
    public class ItemEnabledQuickTask : RadControlQuickTask {
        #region Private fields
        private int itemIndex;
        private bool isEnabled;
        #endregion
        #region Public properties
        #endregion
        protected override string DisplayMessage {
            get {
                // For example, index 2 while disabled gives "item '2' is disabled".
                return string.Format("item \'{0}\' is {1}", this.itemIndex, (isEnabled ? "enabled" : "disabled"));
            }
        }
        
        public override AutomationDescriptor GetTask() {
            // Both the index and the enabled flag come from the snapshot taken in Initialize.
            return new ToolBarItemStateVerificationDescriptor(this.ControlElement, ToolBarItemState.Enabled, 
                this.itemIndex, isEnabled);
        }
        
        public override bool Initialize(Element currentElement) {
            base.Initialize(currentElement, "RadToolBarItem");
            RadToolBarItemHtmlControl control = currentElement.As<RadToolBarItemHtmlControl>();
            this.isEnabled = control.Enabled;
            this.itemIndex = control.Index;
            // Always succeeds, whether the item is enabled or not.
            return true;
        }
    }
}
