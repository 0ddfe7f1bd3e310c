/*
 * Offers an is or is not expanded check for a TreeList data item. Initialize stores the item's
 * expanded state and index, then reports whether the item can expand. GetTask passes both values
 * to TreeListDataItemStateVerificationDescriptor with the Expanded state type.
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
    public class TreeListDataItemExpandedQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Fields

        private int index;
        private bool isExpanded;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the message
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // The word not is dropped when the item is expanded: item '2' is expanded. versus
                // item '2' is not expanded.
                return string.Format("item '{0}' is {1}expanded.", 
                    index, isExpanded? string.Empty : "not ");
            }
        }
        
        #endregion

        #region Methods

        /// <summary>
        /// Initializes TreeListDataItemExpandedQuickTask instance
        /// </summary>
        /// <param name="currentElement"></param>
        /// <returns></returns>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement, "TreeListDataItem");

            TreeListDataItem item = ControlElement.As<TreeListDataItem>();
            // Both values are stored before CanExpand is checked, so they are set even when the
            // result is false.
            isExpanded = item.Expanded;
            index = item.Index;
            return item.CanExpand;            
        }

        /// <summary>
        /// Creates TreeListDataItemStateVerificationDescriptor instance
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            // The descriptor turns isExpanded into Is or IsNot.
            return new TreeListDataItemStateVerificationDescriptor(ControlElement, 
                this.index, TreeListDataItemStateType.Expanded, this.isExpanded);
        }
        #endregion   
    }
}
