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
    /// One-click check that the chart still has the item count seen when the check was offered.
    /// </summary>
    public class OrgChartItemCountQuickTask : RadControlQuickTask
    {
        #region Members

        private int count;

        #endregion

        #region Mandatory Quick Task Impl


        /// <summary>
        /// This message should reflect the assertion being made.
        /// </summary>
        protected override string DisplayMessage
        {
            // The count shown is the one captured in Initialize.
            get { return string.Format("item count is \'{0}\'.", count); }
        }

        /// <summary>
        /// This method give the quicktask the ability to extract any properties and values
        /// that it may need. For example, you need to know the item count before
        /// creating the shortcut descriptor.
        /// </summary>
        /// <param name="currentElement"></param>
        /// <returns></returns>
        public override bool Initialize(ITargetElement currentElement)
        {
            // The base call binds ControlElement before Items is read.
            base.Initialize(currentElement);
            RadOrgChart orgChart =
                ControlElement.As<RadOrgChart>();

            // The current count becomes the expected value, and 0 is accepted.
            count = orgChart.Items.Count;
            return true;
        }

        /// <summary>
        /// This should return the full shortcut implementation (the item count).
        /// </summary>
        /// <returns></returns>
        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new OrgChartItemCountVerificationDescriptor(ControlElement, count);
        }

        #endregion
    }
}
