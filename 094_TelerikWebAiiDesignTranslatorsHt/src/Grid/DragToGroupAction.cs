/*
 * Replays a drag-to-group gesture on a grid column header. The constructor stores the header
 * element and a field name and registers GridTableHeader. Execute refreshes the enclosing RadGrid
 * and then calls DragToGroup on the header, while ToCode emits only the DragToGroup call. The
 * field name appears only in the Description text, and neither Execute nor ToCode passes it on.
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
using Telerik.WebAii.Controls.Html;
using System.Windows.Forms;
namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    [Serializable]
    [System.Runtime.Serialization.DataContractAttribute(
        Name = "DragToGroupAction",
        Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid"
    )]
    public class DragToGroupAction : RadControlAction
    {
        string groupField;

        /// <summary>
        /// Class Constructor
        /// </summary>
        /// <param name="headerCellElement"></param>        
        public DragToGroupAction(Element headerCellElement, string groupField)
            : base("RadGridHeader", headerCellElement)
        {
            this.groupField = groupField;

            TargetsCustomControlTypes.Add(ControlName, typeof(GridTableHeader));
        }

        public DragToGroupAction() :
            base()
        {            
        }
        
        /// <summary>
        /// The name of the column/field that is dragged to be grouped.
        /// The value is used for description.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        [Category("Behavior")]
        [Description("The name of the column/field that is dragged to be grouped. The value is used for description.")]
        [PrimaryProperty()]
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
                // For FieldName "Country" this reads "drag to group by 'Country'.". A null
                // FieldName formats as an empty string rather than throwing.
                return string.Format("drag to group by '{0}'.", this.FieldName);
            }
        }

        public override void Execute(Browser browser)
        {
            // The grid is reached from the header through Parent<RadGrid>(), so this step depends
            // on the header having a RadGrid ancestor.
            GridTableHeader gridHeader = this.ControlElement.As<GridTableHeader>();
           
            // there was some odd behavior where the coordinates to the column were not actual..., with .Refresh(); issue will be not reproducible..
            gridHeader.Parent<RadGrid>().Refresh();

            gridHeader.DragToGroup();            
        }

        public override void ToCode()
        {
            base.ToCode();
            // The generated code holds only the DragToGroup call on the header. The refresh done
            // in Execute is not part of it.
            InvokeMethod(ControlName, typeof(GridTableHeader), true, "DragToGroup");
        }
    }
}
