/*
 * Reads the hierarchical index of a RadOrgChartNode when the quick task is initialized on an
 * element. It then shows that index in the task message and hands it to a verification descriptor,
 * so Initialize has to run before DisplayMessage or GetTask.
 */
using Telerik.WebAii.Controls.Html;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Design.Translators.Html.OrgChart
{
    public class OrgChartNodeHierarchicalIndexQuickTask : Telerik.WebAii.Design.Translators.Html.Common.RadControlQuickTask
    {
        string nodeIndex;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format(" index is '{0}'.", nodeIndex);
            }
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new OrgChartNodeHierarchicalIndexVerificationDescriptor(ControlElement, nodeIndex);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // ControlElement is used only after this call, which passes the element and the
            // "RadOrgChartNode" control name to the base class.
            base.Initialize(currentElement, "RadOrgChartNode");

            RadOrgChartNode currentNode = ControlElement.As<RadOrgChartNode>();

            // The index is read once and stored, so GetTask verifies against this value and not a
            // fresh read.
            nodeIndex = currentNode.HierarchicalIndex;

            // The node is not checked here, so initialization always reports success.
            return true;
        }
    }
}
