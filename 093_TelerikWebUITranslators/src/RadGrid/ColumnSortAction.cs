/*
 * Recorded action that sorts a grid column through its header cell. It keeps the column name for
 * the description and for data-driven editing, executes by calling Sort on the header cell
 * control, and emits code that invokes the same Sort method.
 */
namespace Telerik.Web.UI.Translators.RadGrid
{
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Runtime.Serialization;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.Web.UI.Translators.Common;

    [System.Serializable()]
    [DataContract(Name = "ColumnSortAction")]
    public class ColumnSortAction : RadControlAction
    {
        /// <summary>
        /// Used only for the description and the property; Execute and ToCode sort whichever header
        /// cell the action is bound to.
        /// </summary>
        string columnName;

        public ColumnSortAction(Element gridHeaderCell, string columnName)
            : base("RadGridHeader", gridHeaderCell)
        {
            this.columnName = columnName;
            // Ties the control name to the header cell control type that Execute casts to and
            // ToCode names.
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadGridHeaderCellHtmlControl));
        }

        // For deserialization
        public ColumnSortAction() 
        { 
        }

        [DataDriven]
        [ReadOnly(true)]
        [DataMember()]
        [Description("The name of the column that is to be sorted.")]
        [Category("Behavior")]
        public string ColumnName
        {
            get { return this.columnName; }
            // Raises change notification for ColumnName after the value is stored.
            set { this.columnName = value; OnPropertyChanged("ColumnName"); }
        }

        protected override string Description
        {
            get
            {
                return string.Format("sort column '{0}'.", this.ColumnName.ToString());
            }
        }

        public override void Execute(Browser browser)
        {
            var headerCell = this.ControlElement.As<RadGridHeaderCellHtmlControl>();
            headerCell.Sort();
        }

        public override void ToCode()
        {
            base.ToCode();
            // Generated code calls Sort on the header cell control, which matches Execute.
            InvokeMethod(ControlName, typeof(RadGridHeaderCellHtmlControl), true, "Sort");
        }
    }
}
