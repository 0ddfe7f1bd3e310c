/*
 * Offers a quick verification of whether a RadGrid data row is selected. Initialize reads the
 * row's Selected flag and ItemIndex into fields that DisplayMessage and GetTask share, so it must
 * run before either of them. GetTask builds a GridDataItemStateVerificationDescriptor of type
 * Selected that expects the captured flag.
 */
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
    /// DataItemSelectedQuick Task for RadGrid
    /// </summary>
    public class GridDataItemSelectedQuickTask : RadControlQuickTask
    {
        private bool stateValue;
        private int index;
        
        #region Override Methods

        /// <summary>
        /// Gets the quick verification message
        /// </summary>
        protected override string DisplayMessage
        {
            // For example, index 3 with stateValue false gives "item '3' is not selected."
            get { return  string.Format("item '{0}' is {1}.", index, stateValue ? "selected" : "not selected");}
        }
        /// <summary>
        /// Initializes the quick task
        /// </summary>
        /// <param name="currentElement"></param>
        /// <returns></returns>
        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "RadGridDataItem");

            RadGridDataItemHtmlControl item =
                currentElement.As<RadGridDataItemHtmlControl>();
            stateValue = item.Selected;
            index = item.ItemIndex;
            // Unlike the quick tasks that always return true, the result here follows CanSelect.
            // The fields are set even when the row cannot be selected.
            return item.CanSelect;
        }
        /// <summary>
        /// Generates the verification after the Initialize method
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            return new GridDataItemStateVerificationDescriptor(ControlElement, index, GridDataItemStateType.Selected, stateValue);
        }

        #endregion
    }
}
