/*
 * Offers an is or is not in edit mode check for a TreeList data item. Initialize reads the item's
 * index and edit state, but only when the item can be edited. GetTask hands both values to
 * TreeListDataItemStateVerificationDescriptor with the Edited state type.
 */
using System;
using System.Windows.Forms;


using Telerik.WebAii.Controls.Html;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    /// <summary>
    /// Represents verification descriptor for RadTreeListDataItem's state
    /// </summary>
    public class TreeListDataItemEditedQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Fields

        private int index;
        private bool edited;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the message
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // Example: item 4 not being edited gives item '4' is not in edit mode.
                return string.Format("item '{0}' {1} in edit mode.",
                    index, this.edited ? "is" : "is not");
            }
        }
        
        #endregion

        #region Methods

        /// <summary>
        /// Initializes TreeListDataItemEditedQuickTask instance
        /// </summary>
        /// <param name="currentElement"></param>
        /// <returns></returns>
        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "TreeListDataItem");

            TreeListDataItem item = ControlElement.As<TreeListDataItem>();
            // For an item that cannot be edited the result is false, and index and edited keep
            // their earlier values.
            if (item.CanEdit)
            {
                index = item.Index;
                edited = item.Edited;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Creates TreeListDataItemStateVerificationDescriptor instance
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            // The descriptor turns edited into Is or IsNot, so the expected outcome matches the
            // item as it was read.
            return new TreeListDataItemStateVerificationDescriptor(ControlElement,
                this.index, TreeListDataItemStateType.Edited, this.edited);
        }
        #endregion   
    }
}
