/*
 * Records and replays hovering over an org chart group item, the step labelled as showing its
 * drill options. Execute wraps the element as RadOrgChartGroupItem and calls MouseOverGroupItem,
 * and ToCode emits that same call.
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
    /// Represents an action performed on the OrgChart group item.
    /// </summary>
    [Serializable]
    [DataContract(Name = "OrgChartShowDrillActionsDescriptor")]
    public class OrgChartShowDrillActionsDescriptor : RadControlAction
    {
        public OrgChartShowDrillActionsDescriptor(Element orgChartGroupItemElement)
            : base("RadOrgChartItem", orgChartGroupItemElement)
        {
            // The name "RadOrgChartItem" passed to the base constructor is registered as
            // RadOrgChartGroupItem, the type Execute and ToCode use.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadOrgChartGroupItem));
        }

        public OrgChartShowDrillActionsDescriptor()
        {

        }

        protected override string Description
        {
            get
            {
                // string.Format with no arguments returns the text unchanged, so every step of
                // this kind has the same label.
                return string.Format("show available drill options");
            }
        }

        public override void Execute(Browser browser)
        {
            RadOrgChartGroupItem orgChartGroupItemControl = ControlElement.As<RadOrgChartGroupItem>();

            orgChartGroupItemControl.MouseOverGroupItem();
        }

        public override void ToCode()
        {
            base.ToCode();

            // The first argument repeats the base constructor's name, so the generated call
            // targets the same registered control.
            InvokeMethod("RadOrgChartItem", typeof(RadOrgChartGroupItem),
                  true, "MouseOverGroupItem");
        }
    }
}
