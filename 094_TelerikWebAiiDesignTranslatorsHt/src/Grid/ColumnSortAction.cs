/*
 * Records and replays a sort click on a grid column header. The constructor stores the header
 * element and a column name and registers GridTableHeader as the control type. Execute wraps the
 * stored element as a GridTableHeader and calls Sort, and ToCode emits a call to the same Sort
 * method. The column name feeds only the Description text, so changing it does not change which
 * column is sorted.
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
    /// <summary>
    /// Saved steps are matched on load by this data contract name and namespace, so the class can
    /// be renamed only while these stay the same.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContractAttribute(
        Name = "ColumnSortAction",
        Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid"
    )]
    public class ColumnSortAction : RadControlAction
    {
        string columnName;

        /// <summary>
        /// Class Constructor
        /// </summary>
        /// <param name="gridHeaderCell"></param>
        public ColumnSortAction(Element gridHeaderCell, string columnName)
            : base("RadGridHeader", gridHeaderCell)
        {
            if (columnName != null)
                this.columnName = columnName;

            TargetsCustomControlTypes.Add(ControlName, typeof(GridTableHeader));
        }

        public ColumnSortAction() :
            base()
        {            
        }

        /// <summary>
        /// The name of the column that is to be sorted.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]        
        [Category("Behavior")]        
        [Description("The name of the column that is to be sorted. The value is used only for description.")]
        [PrimaryProperty()]
        public string ColumnName
        {
            get { return columnName; }
            set
            {
                this.columnName= value;
                this.OnPropertyChanged("ColumnName");
            }
        }

        /// <summary>
        /// The description of the action
        /// </summary>
        protected override string Description
        {
            get
            {
                // A null ColumnName yields "sort column ''." rather than an exception, and a name
                // of "Price" yields "sort column 'Price'.".
                return string.Format("sort column '{0}'.", (ColumnName != null ? ColumnName.ToString() : string.Empty));
            }
        }

        public override void Execute(Browser browser)
        {
            GridTableHeader header = this.ControlElement.As<GridTableHeader>();
            // Sort takes no argument, so the column that gets sorted comes from the header element
            // captured at construction.
            header.Sort();
        }

        public override void ToCode()
        {
            base.ToCode();
            InvokeMethod(ControlName, typeof(GridTableHeader), true, "Sort");
        }
    }
}
