/*
 * Replays a drag-to-select on a grid table view between two item indexes. The constructor stores
 * the start and end indexes and registers GridTableView. Execute locates the table view and calls
 * DragToSelect with both indexes, and ToCode emits the same call. Both indexes are data driven, so
 * Execute and ToCode read them through BindData and BindDataCode by property name instead of from
 * the fields.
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
        Name = "DragToSelectAction",
        Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid"
    )]
    public class DragToSelectAction : RadControlAction
    {
        int start;
        int end;

        /// <summary>
        /// Class Constructor
        /// </summary>
        /// <param name="table"></param>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        public DragToSelectAction(Element table, int startIndex, int endIndex)
            : base("RadGridTable", table)
        {
            // Indexes are stored exactly as given, with no range or order check, so a start after
            // the end is kept as is.
            this.start = startIndex;
            this.end = endIndex;
            TargetsCustomControlTypes.Add(ControlName, typeof(GridTableView));
        }

        public DragToSelectAction() :
            base()
        {            
        }

        /// <summary>
        /// The start selection item index.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]        
        [Category("Behavior")]
        [Description("The start selection item index.")]
        [DataDriven()]
        public int StartIndex
        {
            get { return start; }
            set
            {
                this.start = value;
                this.OnPropertyChanged("StartIndex");
            }
        }

        /// <summary>
        /// The end selection item index.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]        
        [Category("Behavior")]
        [Description("The end selection item index.")]
        [DataDriven()]
        public int EndIndex
        {
            get { return end; }
            set
            {
                this.end = value;
                this.OnPropertyChanged("EndIndex");
            }
        }

        /// <summary>
        /// The description of the action
        /// </summary>
        protected override string Description
        {
            get
            {
                // For indexes 2 and 5 this reads "drag to select items '2'-'5'.". It shows the
                // stored values, not data-bound ones.
                return string.Format("drag to select items '{0}'-'{1}'.", this.StartIndex, this.EndIndex);
            }
        }

        public override void Execute(Browser browser)
        {
            // When the recorded element is a "td" cell, the table view is found by walking up from
            // it. Any other tag is taken to be the table view itself. The comparison is exact, so
            // "TD" takes the second branch.
            GridTableView gridTable = (this.ControlElement.TagName == "td") ?
                this.ControlElement.As<HtmlControl>().Parent<GridTableView>() :
                this.ControlElement.As<GridTableView>();
            
            // These strings must equal the property names. Renaming StartIndex or EndIndex without
            // updating them here and in ToCode breaks the binding.
            gridTable.DragToSelect(this.BindData<int>("StartIndex"), this.BindData<int>("EndIndex"));
        }

        public override void ToCode()
        {
            base.ToCode();
            InvokeMethod(ControlName, typeof(GridTableView), true, "DragToSelect", this.BindDataCode("StartIndex"), this.BindDataCode("EndIndex"));
        }
    }
}
