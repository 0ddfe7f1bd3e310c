using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    /// <summary>
    /// Represents a descriptor used for performing column sorting
    /// </summary>
    [Serializable]
    [DataContract(Name = "TreeListColumnSortActionDescriptor")]
    public class TreeListColumnSortActionDescriptor : RadControlAction
    {
        /// <summary>
        /// Column name used only for the description. Execute and ToCode act on the recorded header
        /// cell.
        /// </summary>
        private string columnName;

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeListColumnSortActionDescriptor"/> class.
        /// </summary>
        public TreeListColumnSortActionDescriptor(Element treeListHeaderCell, string columnName) : base("RadTreeListHeader", treeListHeaderCell)
        {
            this.columnName = columnName;
        
            // Registers the header cell type so generated code can refer to ControlName as a
            // TreeListHeaderCell.
            TargetsCustomControlTypes.Add(ControlName, typeof(TreeListHeaderCell));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeListColumnSortActionDescriptor"/> class.
        /// </summary>
        public TreeListColumnSortActionDescriptor()
        {
        }

        /// <summary>
        /// Gets or sets the name of the column to sort (not used).
        /// </summary>
        [Category("Behavior")]
        [PrimaryProperty()]
        [Description("The name of the column that is to be sorted. Used only for description.")]
        [DataMember()]
        public string ColumnName
        {
            get
            {
                return columnName;
            }
            set
            {
                columnName = value;
                OnPropertyChanged("ColumnName");
            }
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        protected override string Description
        {
            get
            {
                // A null column name is shown as empty quotes: "sort column ''.".
                return String.Format("sort column '{0}'.", ColumnName != null ? ColumnName.ToString() : string.Empty);
            }
        }

        /// <summary>
        /// Executes sort column action
        /// </summary>
        /// <param name="browser"></param>
        public override void Execute(Browser browser)
        {
            TreeListHeaderCell rgh = ControlElement.As<TreeListHeaderCell>();
            // Sort takes no direction, so each run issues one sort on the recorded header cell.
            rgh.Sort();
        }

        /// <summary>
        /// Converts a descriptor to native code.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
            // The generated code calls Sort on the header cell, which matches Execute.
            InvokeMethod(ControlName, typeof (TreeListHeaderCell), true, "Sort");
        }
    }
}
