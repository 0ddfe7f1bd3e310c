/*
 * Replays a drag-to-ungroup on a grid's group panel for one field. The constructor stores the
 * panel element and a field name and registers GridGroupPanel. Execute finds the panel and calls
 * DragToUngroup with the field name, and ToCode emits the same call. FieldName is data driven and
 * is read through BindData and BindDataCode, so it both selects the field at replay and fills the
 * Description.
 */
using System;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;
using ArtOfTest.Common;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using Telerik.WebAii.Controls.Html;
using System.Windows.Forms;
namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    [Serializable]
    [System.Runtime.Serialization.DataContractAttribute(
        Name = "DragToUngroupAction",
        Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid"
    )]
    public class DragToUngroupAction : RadControlAction
    {
        string groupField;

        /// <summary>
        /// Class Constructor
        /// </summary>
        /// <param name="groupPanel"></param>        
        public DragToUngroupAction(Element groupPanel, string groupField)
            : base("RadGridGroupPanel", groupPanel)
        {
            // Nothing is checked here: a null field name is kept and formats as '' in the
            // description.
            this.groupField = groupField;
            TargetsCustomControlTypes.Add(ControlName, typeof(GridGroupPanel));
        }

        public DragToUngroupAction() :
            base()
        {            
        }
        
        /// <summary>
        /// The name of the column/field that is dragged to be ungrouped.
        /// Used only for description.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        [Category("Behavior")]
        [Description("The name of the column/field that is dragged to be ungrouped. Used only for description.")]
        [DataDriven()]
        public string FieldName
        {
            get { return groupField; }
            set
            {
                this.groupField = value;
                this.OnPropertyChanged("FieldName");
            }
        }

        /// <summary>
        /// The description of the action
        /// </summary>
        protected override string Description
        {
            get
            {
                return string.Format("drag to ungroup by '{0}'.", this.FieldName);
            }
        }

        public override void Execute(Browser browser)
        {
            // For a "th" element the panel is found by walking up its parents, and any other
            // element is used as the panel directly. The tag test is case-sensitive.
            GridGroupPanel groupPanel = (this.ControlElement.TagName == "th") ?
                ControlElement.As<HtmlControl>().Parent<GridGroupPanel>() : 
                this.ControlElement.As<GridGroupPanel>();

            // The value returned by BindData for FieldName, rather than the field itself, is what
            // names the group to remove. The string must match the property name used in ToCode.
            groupPanel.DragToUngroup(this.BindData<string>("FieldName"));
        }

        public override void ToCode()
        {
            base.ToCode();
            InvokeMethod(ControlName, typeof(GridGroupPanel), true, "DragToUngroup", this.BindDataCode("FieldName"));
        }
    }
}
