/*
 * Records and replays expanding or collapsing the group beneath an org chart node. GroupCollapsed
 * stores the state the group had when the step was recorded, and playback does the opposite. If
 * the group was collapsed, RadOrgChartNode.GroupExpand is called; otherwise GroupCollapse is
 * called. ToCode writes the same choice as code. NodeIndex only serves to label the step.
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
    /// Represents an action performed on the OrgChart group.
    /// </summary>
    [Serializable]
    [DataContract(Name = "OrgChartGroupToggleActionDescriptor")]
    public class OrgChartGroupToggleActionDescriptor : RadControlAction
    {
        /// <summary>
        /// true means the group was collapsed at recording, which makes this step expand it.
        /// </summary>
        private bool groupCollapsed;
        private string nodeIndex;

        public OrgChartGroupToggleActionDescriptor(Element orgChartNodeElement, bool collapsed, string index)
            : base("RadOrgChartNode", orgChartNodeElement)
        {
            groupCollapsed = collapsed;
            nodeIndex = index;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadOrgChartNode));
        }

        public OrgChartGroupToggleActionDescriptor()
        {

        }

        [Category("Behavior")]
        [Description("Get whether the orgchart group is collapsed")]
        [Browsable(false)]
        [DataMember]
        public bool GroupCollapsed
        {
            get { return groupCollapsed; }
            set
            {
                groupCollapsed = value;
                OnPropertyChanged("GroupCollapsed");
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
                // The verb names the action taken, the opposite of the stored state. For example,
                // NodeIndex "2" with groupCollapsed true gives "'2''expand' group action".
                return string.Format("'{0}''{1}' group action",
                  nodeIndex, groupCollapsed ? "expand" : "collapse");
            }
        }

        public override void Execute(Browser browser)
        {
            RadOrgChartNode orgChartNodeControl = ControlElement.As<RadOrgChartNode>();

            // Execute and ToCode branch on the same flag, so playback and generated code perform
            // the same toggle.
            if (groupCollapsed)
            {
                orgChartNodeControl.GroupExpand();
            }
            else
            {
                orgChartNodeControl.GroupCollapse();
            }

        }

        public override void ToCode()
        {
            base.ToCode();

            if (groupCollapsed)
            {
                // The literal "RadOrgChartNode" matches the control name passed to the base
                // constructor, so the generated call targets the registered control.
                InvokeMethod("RadOrgChartNode", typeof(RadOrgChartNode),
                  true, "GroupExpand");
            }
            else
            {
                // With groupCollapsed false the group was open when recorded, so the code
                // collapses it.
                InvokeMethod("RadOrgChartNode", typeof(RadOrgChartNode),
                    true, "GroupCollapse");
            }
        }
    }
}
