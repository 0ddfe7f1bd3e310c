/*
 * Offers an is or is not selected check for a TreeList data item. Initialize stores the item's
 * selection state and index. GetTask passes both to TreeListDataItemStateVerificationDescriptor
 * with the Selected state type, and the descriptor turns the bool into Is or IsNot.
 */
using System;


using Telerik.WebAii.Controls.Html;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    /// <summary>
    /// Represents verification descriptor for RadTreeListDataItem's state
    /// </summary>
    public class TreeListdDataItemSelectedQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Fields

        /// <summary>
        /// Selection state read from the live item; false until Initialize runs.
        /// </summary>
        private bool stateValue;
        private int index;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the message
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // Example: item 0, selected, gives item '0' is selected.
                return string.Format("item '{0}' is {1}.",
                    index, this.stateValue ? "selected" : "not selected");                
            }
        }        
        #endregion

        #region Methods

        /// <summary>
        /// Initializes TreeListdDataItemSelectedQuickTask instance
        /// </summary>
        /// <param name="currentElement"></param>
        /// <returns></returns>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement, "TreeListDataItem");

            TreeListDataItem item = ControlElement.As<TreeListDataItem>();
            stateValue = item.Selected;
            index = item.Index;
            // Succeeds for every item, selected or not.
            return true;
        }

        /// <summary>
        /// Gets task
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            // Index and state match what Initialize read, so the check expects the item's state as
            // it was at that time.
            return new TreeListDataItemStateVerificationDescriptor(ControlElement,
                this.index, TreeListDataItemStateType.Selected, this.stateValue);
        }
        #endregion   
    }
}
