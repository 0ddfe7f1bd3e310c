/*
 * Captures how many rows of a RadTreeList are selected and offers that number as a count check.
 * Initialize reads the live control into count. DisplayMessage and GetTask use the stored value,
 * so Initialize must run first.
 */
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    /// <summary>
    ///  Represents QuickTask for TreeList selected item count
    /// </summary>
    public class SelectedItemCountQuickTask : RadControlQuickTask
    {
        #region Feilds

        private int count;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the message
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("selected item count is '{0}'.", count);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Initializes SelectedItemCountQuickTask
        /// </summary>
        /// <param name="currentElement"></param>
        /// <returns></returns>
        public override bool Initialize(ITargetElement currentElement)
        {            
            base.Initialize(currentElement, "RadTreeList");

            RadTreeList treelist = ControlElement.As<RadTreeList>();
            // Without row selection no selected count is offered, and count keeps its earlier
            // value, which is 0 on a new instance.
            if (!treelist.AllowRowSelection)
            {
                return false;
            }
            // Example: two selected rows store 2, shown as: selected item count is '2'.
            count = treelist.SelectedItems.Count;
            return true;
        }

        /// <summary>
        /// Creates TreeListItemCountVerificationDescriptor instance
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            // ItemCountType.Selected makes the descriptor compare the selected count instead of
            // the data count.
            return new TreeListItemCountVerificationDescriptor(ControlElement, 
                ItemCountType.Selected, count);
        }
        #endregion        
    }
}
