using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.Common;


namespace Telerik.Web.UI.Translators.RadGrid
{
    /// <summary>
    /// DataItemIdQuick Task for RadGrid
    /// </summary>
    public class GridDataItemIdQuickTask : RadControlQuickTask
    {
        private string id;
        
        #region Override Methods

        /// <summary>
        /// Gets the quick verification message
        /// </summary>
        protected override string DisplayMessage
        {
            get { return string.Format("item id is '{0}'.", id);}
        }
        /// <summary>
        /// Initializes the quick task
        /// </summary>
        /// <param name="currentElement"></param>
        /// <returns></returns>
        public override bool Initialize(Element currentElement)
        {
            // The base call must come before the id is read, so that ControlElement is set when
            // GetTask builds the verification.
            base.Initialize(currentElement, "RadGridDataItem");

            RadGridDataItemHtmlControl item = currentElement.As<RadGridDataItemHtmlControl>();
            // The id is captured at initialization; GetTask verifies against this value, not a
            // value read later.
            id = item.ItemId;

            // Always offered, because every data item has an id.
            return true;
        }
        /// <summary>
        /// Generates the verification after the Initialize method
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            return new GridDataItemIdVerificationDescriptor(ControlElement, id);
        }

        #endregion
    }
}
