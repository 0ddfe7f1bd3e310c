/*
 * Replays opening the context menu of a grid column header. The constructor stores the column name
 * and index and registers GridTableHeader. Execute wraps the element as a GridTableHeader and
 * calls ShowContextMenu, and ToCode emits the same call. The menu opens on the recorded header
 * element, so the column name serves the Description text.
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
        Name = "HeaderContextMenuPopupAction",
        Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid"
    )]
    public class HeaderContextMenuPopupAction : RadControlAction
    {
        /// <summary>
        /// Both fields are set only by the recording constructor or by the setters. The
        /// parameterless constructor leaves them null and 0.
        /// </summary>
        string columnName;
        int columnIndex;

        /// <summary>
        /// Class Constructor
        /// </summary>
        /// <param name="gridHeader"></param>
        public HeaderContextMenuPopupAction(Element gridHeader, string columnName, int columnIndex)
            : base("RadGridHeader", gridHeader)
        {
            // Stored as given, so a null name formats as '' in the description.
            this.columnName = columnName;
            this.columnIndex = columnIndex;
            TargetsCustomControlTypes.Add(ControlName, typeof(GridTableHeader));
        }

        public HeaderContextMenuPopupAction() :
            base()
        {            
        }

        /// <summary>
        /// The column name of the column.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]        
        [Category("Behavior")]
        [Description("The column name of the column.")]
        [ReadOnly(true)]
        public string ColumnName
        {
            // ReadOnly(true) makes the property read-only in property grids, but the setter below
            // still works for code and deserialization.
            get { return columnName; }
            set
            {
                this.columnName = value;
                this.OnPropertyChanged("ColumnName");
            }
        }

        /// <summary>
        /// The column index of the column.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]        
        [Category("Behavior")]
        [Description("The column index of the column.")]
        public int ColumnIndex
        {
            get { return columnIndex; }
            set
            {
                this.columnIndex = value;
                this.OnPropertyChanged("ColumnIndex");
            }
        }

        /// <summary>
        /// The description of the action
        /// </summary>
        protected override string Description
        {
            get
            {
                // For column "Freight" this gives "Context menu popup action for column
                // 'Freight'.".
                return string.Format("Context menu popup action for column '{0}'.", ColumnName);
            }
        }

        public override void Execute(Browser browser)
        {
            GridTableHeader tableHeader = this.ControlElement.As<GridTableHeader>();
            // ShowContextMenu takes no column argument, so the header element alone decides where
            // the menu opens.
            tableHeader.ShowContextMenu();
        }

        public override void ToCode()
        {
            base.ToCode();
            InvokeMethod(ControlName, typeof(GridTableHeader), true, "ShowContextMenu");
        }
    }
}
