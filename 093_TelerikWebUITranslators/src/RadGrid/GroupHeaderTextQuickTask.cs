/*
 * Offers a quick verification that a RadGrid group header shows its current text. Initialize
 * snapshots HeaderText, DisplayMessage shows that text, and GetTask builds a
 * GroupHeaderTextIsOrIsNotVerificationDescriptor from it, so Initialize must run first.
 */
namespace Telerik.Web.UI.Translators.RadGrid {
	using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Design.Exceptions;
    using Telerik.Web.UI.Translators.Common;
    
    
    public class GroupHeaderTextQuickTask : RadControlQuickTask {
        #region Private fields
        private string text;
        #endregion
        #region Public properties
        #endregion
        protected override string DisplayMessage {
            get {
                return string.Format("header text is \'{0}\'.", text);
            }
        }
        
        public override bool Initialize(Element currentElement) {
            base.Initialize(currentElement, "RadGridGroup");
            RadGridGroupHeaderHtmlControl control = currentElement.As<RadGridGroupHeaderHtmlControl>();
            // The text is copied once; later header changes on the page are not tracked.
            this.text = control.HeaderText;
            // Succeeds even when the header text is null or empty.
            return true;
        }
        
        public override AutomationDescriptor GetTask() {
            return new GroupHeaderTextIsOrIsNotVerificationDescriptor(this.ControlElement, text);
        }
    }
}
