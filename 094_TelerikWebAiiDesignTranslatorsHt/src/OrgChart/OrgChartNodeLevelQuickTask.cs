/*
 * Reads the nesting level of a RadOrgChartNode when the quick task is initialized. The stored
 * level is shown in DisplayMessage and passed to a level verification descriptor from GetTask, so
 * Initialize has to run first.
 */
using Telerik.WebAii.Controls.Html;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Design.Translators.Html.OrgChart
{
    public class OrgChartNodeLevelQuickTask : Telerik.WebAii.Design.Translators.Html.Common.RadControlQuickTask
    {
        /// <summary>
        /// Remains 0 until Initialize stores the node's NodeLevel.
        /// </summary>
        int nodeLevel;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format(" level is '{0}'.", nodeLevel);
            }
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new OrgChartNodeLevelVerificationDescriptor(ControlElement, nodeLevel);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadOrgChartNode");

            RadOrgChartNode currentNode = ControlElement.As<RadOrgChartNode>();

            // Read once here, so later verification compares against this recorded level.
            nodeLevel = currentNode.NodeLevel;

            // Always returns true because no condition on the node is tested.
            return true;
        }
    }
}
