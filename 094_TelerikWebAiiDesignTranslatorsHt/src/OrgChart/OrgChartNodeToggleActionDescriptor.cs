/*
 * Records and replays expanding or collapsing a single org chart node. Collapsed holds the node's
 * state at recording time, and playback reverses it. A collapsed node is expanded through
 * RadOrgChartNode.Expand, and an open one is collapsed through Collapse. ToCode emits the matching
 * call, and NodeIndex is used only to label the step.
 */
using System;

using System.Runtime.Serialization;
using System.ComponentModel;
using System.Windows.Forms;

using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;

using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;

using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Win32.Dialogs;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;


namespace Telerik.WebAii.Design.Translators.Html.OrgChart
{
    /// <summary>
    /// Represents an action performed on the node of OrgChart.
    /// </summary>
    [Serializable]
    [DataContract(Name = "OrgChartNodeToggleActionDescriptor")]
    public class OrgChartNodeToggleActionDescriptor : RadControlAction
    {
        /// <summary>
        /// true means the node was collapsed when recorded, so the step expands it.
        /// </summary>
        private bool isCollapsed;
        private string nodeIndex;

        public OrgChartNodeToggleActionDescriptor(Element orgChartNodeElement, bool collapsed, string index)
            : base("RadOrgChartNode", orgChartNodeElement)
        {
            isCollapsed = collapsed;
            nodeIndex = index;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadOrgChartNode));
        }

        public OrgChartNodeToggleActionDescriptor()
        {

        }

        [Category("Behavior")]
        [Description("Get whether the orgchart node is collapsed")]
        [Browsable(false)]
        [DataMember]
        public bool Collapsed
        {
            get { return isCollapsed; }
            set
            {
                isCollapsed = value;
                OnPropertyChanged("Collapsed");
            }
        }

        [Category("Behavior")]
        [Description("The index of the node: available for vizualization only")]
        [DataDriven]
        [DataMember(Name = "NodeIndex")]
        public string NodeIndex
        {
            get { return nodeIndex; }
            set
            {
                nodeIndex = value;
                OnPropertyChanged("NodeIndex");
            }
        }

        protected override string Description
        {
            get
            {
                // The verb is the action performed, not the stored state. For example, NodeIndex
                // "4" with isCollapsed false reads "node'4''collapse' action".
                return string.Format("node'{0}''{1}' action",
                  nodeIndex, isCollapsed ? "expand" : "collapse");
            }
        }

        public override void Execute(Browser browser)
        {
            RadOrgChartNode orgChartNodeControl = ControlElement.As<RadOrgChartNode>();

            // The same flag decides the branch in ToCode, which keeps playback and generated code
            // in agreement.
            if (isCollapsed)
            {
                orgChartNodeControl.Expand();
            }
            else
            {
                orgChartNodeControl.Collapse();
            }

        }

        public override void ToCode()
        {
            base.ToCode();

            if (isCollapsed)
            {
                // "RadOrgChartNode" repeats the control name given to the base constructor, so the
                // emitted call refers to the registered node.
                InvokeMethod("RadOrgChartNode", typeof(RadOrgChartNode),
                  true, "Expand");
            }
            else
            {
                // An expanded node at recording time leads to a Collapse call.
                InvokeMethod("RadOrgChartNode", typeof(RadOrgChartNode),
                    true, "Collapse");
            }
        }
    }
}
