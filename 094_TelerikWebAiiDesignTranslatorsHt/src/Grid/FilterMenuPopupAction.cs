/*
 * Replays opening the filter menu popup for one column of a grid filter item. The constructor
 * stores the column name and index and registers GridFilterItem. Execute wraps the element as a
 * GridFilterItem and calls FilterMenuPopup with the column name, and ToCode emits the same call.
 * The column name is data driven and is read through BindData and BindDataCode rather than from
 * the field.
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
        Name = "FilterMenuPopupAction",
        Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid"
    )]
    public class FilterMenuPopupAction : RadControlAction
    {
        /// <summary>
        /// Both fields are filled by the recording constructor or by the property setters. The
        /// parameterless constructor leaves them null and 0.
        /// </summary>
        private string columnName;
        private int columnIndex;

        /// <summary>
        /// Initializes a new instance of the <see cref="FilterMenuPopupAction"/> class.
        /// </summary>
        /// <param name="filterItem">The filter item.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <param name="columnIndex">Index of the column.</param>
        public FilterMenuPopupAction(
            Element filterItem,
            string columnName,
            int columnIndex)
            : base("RadGridFilterItem", filterItem)
        {
            // The name is kept exactly as recorded, with no trimming or entity replacement.
            this.columnName = columnName;
            this.columnIndex = columnIndex;
            TargetsCustomControlTypes.Add(ControlName, typeof(GridFilterItem));
        }

        public FilterMenuPopupAction() :
            base()
        {            
        }

        /// <summary>
        /// Marked DataDriven. Execute and ToCode fetch it through BindData and BindDataCode under
        /// this property name rather than reading the field.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        [Category("Behavior")]
        [ArtOfTest.Common.Design.Extensibility.DataDrivenAttribute()]
        [Description("The column name of the column with filtering menu popup. Used only for description.")]
        public string ColumnName
        {
            get { return columnName; }
            set
            {
                this.columnName = value;
                this.OnPropertyChanged("ColumnName");
            }
        }

        /// <summary>
        /// The column index of the column with filtering menu popup.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        [Category("Behavior")]
        [Description("The column index of the column with filtering menu popup.")]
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
                // For column "Freight" this reads "filter menu popup action for column
                // 'Freight'.". It uses the stored name, not a bound value.
                return string.Format("filter menu popup action for column '{0}'.", this.ColumnName);
            }
        }

        public override void Execute(Browser browser)
        {
            GridFilterItem filterItem = this.ControlElement.As<GridFilterItem>();
            // The bound column name, not the element alone, selects which column's menu opens. The
            // "ColumnName" string must match the property name.
            filterItem.FilterMenuPopup(this.BindData<string>("ColumnName"));
        }

        public override void ToCode()
        {
            base.ToCode();
            InvokeMethod(ControlName, typeof(GridFilterItem), true, "FilterMenuPopup", this.BindDataCode("ColumnName"));
        }
    }
}
