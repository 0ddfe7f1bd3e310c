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
    /// One-click check that the node's group stays in the collapsed or expanded state it had when
    /// the check was offered.
    /// </summary>
    public class GroupCollapsedQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Members

        private bool isCollapsed;
        private string index;

        #endregion

        #region Mandatory Quick Task Impl


        /// <summary>
        /// This message should reflect the assertion being made.
        /// </summary>
        protected override string DisplayMessage
        {
            // The wording follows the state captured in Initialize.
            get { return string.Format("group is {0}", (isCollapsed) ? "collapsed" : "expanded"); }
        }

        /// <summary>
        /// This should return the full shortcut implementation (is the node group collapsed).
        /// </summary>
        /// <returns></returns>
        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            // GetTask relies on Initialize having run first, since that is where the state and
            // index are captured.
            return new OrgChartGroupCollapsedVerificationDescriptor(ControlElement, isCollapsed, index); 
        }

        /// <summary>
        /// This method give the quicktask the ability to extract any properties and values
        /// that it may need. For example, you need to know if the group is collapsed before
        /// creating the shortcut descriptor.
        /// </summary>
        /// <param name="currentElement"></param>
        /// <returns></returns>
        public override bool Initialize(ITargetElement currentElement)
        {
            // The base must bind ControlElement before the node properties below are read.
            base.Initialize(currentElement, "RadOrgChartNode");
            RadOrgChartNode node =
                                ControlElement.As<RadOrgChartNode>();

            // The current state becomes the expected state. Initialize always returns true, so the
            // check is always offered.
            isCollapsed = node.GroupCollapsed;
            index = node.HierarchicalIndex;

            return true;
        }

        #endregion
    }
}
