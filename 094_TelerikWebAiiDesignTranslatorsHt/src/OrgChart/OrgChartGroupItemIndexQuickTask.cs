using System;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design;

using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.OrgChart
{
    /// <summary>
    /// One-click index check offered on a group item.
    /// </summary>
    public class OrgChartGroupItemIndexQuickTask : RadControlQuickTask
    {
        #region Members

        private string nodeIndex;

        #endregion

        #region Mandatory Quick Task Impl


        /// <summary>
        /// This message should reflect the assertion being made.
        /// </summary>
        protected override string DisplayMessage
        {
            // The index shown is the one captured in Initialize.
            get { return string.Format(" index is \'{0}\'.", nodeIndex); }
        }

        /// <summary>
        /// This should return the full shortcut implementation (the index of the item).
        /// </summary>
        /// <returns></returns>
        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new OrgChartGroupItemIndexVerificationDescriptor(ControlElement, ControlElement.As<RadOrgChartGroupItem>().Text, nodeIndex); 
        }

        /// <summary>
        /// This method give the quicktask the ability to extract any properties and values
        /// that it may need. For example, you need to know the item index before
        /// creating the shortcut descriptor.
        /// </summary>
        /// <param name="currentElement"></param>
        /// <returns></returns>
        public override bool Initialize(ITargetElement currentElement)
        {
            // The base must bind ControlElement before Index is read.
            base.Initialize(currentElement, "RadOrgChartItem");
            RadOrgChartGroupItem groupItem =
                                ControlElement.As<RadOrgChartGroupItem>();

            // The current index becomes the expected value. Initialize always returns true.
            nodeIndex = groupItem.Index;

            return true;
        }

        #endregion
    }
}
