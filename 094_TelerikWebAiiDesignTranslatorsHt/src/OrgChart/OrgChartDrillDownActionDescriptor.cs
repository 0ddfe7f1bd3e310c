/*
 * Records and replays a click on one drill option of an org chart toolbar. The recorder supplies
 * the option's title text, its action type and its position among sibling list items. At playback,
 * Execute wraps the element as RadOrgChartToolBar, finds the button with DrilledButtonByIndex
 * using AnchorIndex, and clicks it. ToCode emits the same lookup, with the index taken from data
 * binding.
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
    /// Represents an action performed on the drill option of 
    /// OrgChart group.
    /// </summary>
    [Serializable]
    [DataContract(Name = "OrgChartDrillDownActionDescriptor")]
    public class OrgChartDrillDownActionDescriptor : RadControlAction
    {
        private string text;
        private int index;
        private DrillDownActionType type;

        public OrgChartDrillDownActionDescriptor(Element toolBar, DrillDownActionType type, string text, int index)
            : base("RadOrgChartToolBar", toolBar)
        {
            this.text = text;
            this.type = type;
            // index is what playback uses to find the button again, while text is what Description
            // shows for the step.
            this.index = index;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadOrgChart));
        }

        public OrgChartDrillDownActionDescriptor()
        {

        }

        [Category("Behavior")]
        [Description("The text of the anchor: available for vizualization only")]
        [DataDriven]
        [DataMember(Name = "AnchorText")]
        public string AnchorText
        {
            get { return text; }
            set
            {
                text = value;
                OnPropertyChanged("AnchorText");
            }
        }

        [Category("Behavior")]
        [Description("The index of the anchor: available for vizualization only")]
        [DataDriven]
        [DataMember(Name = "AnchorIndex")]
        public int AnchorIndex
        {
            get { return index; }
            set
            {
                index = value;
                OnPropertyChanged("AnchorIndex");
            }
        }

        [Category("Behavior")]
        [Description("The drill down action type.")]
        [PrimaryProperty]
        [DataMember]
        public DrillDownActionType ActionType
        {
            get { return type; }
            set
            {
                type = value;
                OnPropertyChanged("ActionType");
            }
        }

        protected override string Description
        {
            get
            {
                // AnchorText holds the button's title captured at recording, so a click on "Go to
                // root" is labelled "'Go to root' action".
                return string.Format("'{0}' action",
                  AnchorText);
            }
        }

        public override void Execute(Browser browser)
        {
            RadOrgChartToolBar orgChartToolBarControl = ControlElement.As<RadOrgChartToolBar>();

            // The button is chosen solely by AnchorIndex, so a change in the order of the
            // toolbar's buttons changes which button this clicks.
            HtmlControl drillDownControl = orgChartToolBarControl.DrilledButtonByIndex(AnchorIndex);
            drillDownControl.Click();

        }

        public override void ToCode()
        {
            // The base code generation runs first, and the drill call is added after it.
            base.ToCode();

            // The argument is BindDataCode("AnchorIndex") rather than a literal, in line with the
            // DataDriven AnchorIndex property.
            InvokeMethod(ControlName, typeof(RadOrgChart), true, "DrilledButtonByIndex", new object[] { BindDataCode("AnchorIndex") });
        }
    }
}
