/*
 * A serializable action that clicks a grid view column header to sort by that column. The column
 * index is editable, data-driven and serialized, and it raises a property change notification when
 * set. Execute resolves the element and calls HeaderClick with the index. ToCode emits the same
 * call.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.GridView
{
	using System;
	using System.ComponentModel;
	using System.Drawing.Design;
	using System.Runtime.Serialization;

	using ArtOfTest.Common.Design;

	using ArtOfTest.Common;
	using ArtOfTest.WebAii.Core;
	using ArtOfTest.WebAii.Silverlight;
	using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Controls.Xaml;

	using Telerik.WebAii.Design.Translators.Xaml.Common;

	[Serializable]
    [DataContract(Name = "RadGridViewSortColumnAction")]
    public class RadGridViewSortColumnAction : RadControlActionDescriptor
    {
        /// <summary>
        /// Zero after the parameterless constructor. Otherwise it holds the index given at
        /// recording time.
        /// </summary>
        private int columnIndex;

        public RadGridViewSortColumnAction()
        { }

        /// <summary>
        /// Unlike the other grid actions, this takes an IFrameworkElement directly, so no cast is
        /// needed before calling the base.
        /// </summary>
        public RadGridViewSortColumnAction(IFrameworkElement target, int columnIndex)
            : base("gridviewheadercell", typeof(IGridViewHeaderCell), target)
        {
            this.columnIndex = columnIndex;
        }

        [Category("Execution")]
        [Description("The index of the column that is to be sorted.")]
        [DataDriven]
        [DataMember(Name = "ColumnIndex")]
        public int ColumnIndex
        {
            get
            {
                return columnIndex;
            }
            set
            {
                // The field is assigned before the notification, so listeners that read
                // ColumnIndex see the new value. For example, setting 3 stores 3 and then raises
                // ColumnIndex.
                columnIndex = value;

                OnPropertyChanged("ColumnIndex");
            }
        }

        protected override string Description
        {
            get
            {
                // For a ColumnIndex of 3, this gives: sort column at index '3'.
                return String.Format("sort column at index '{0}'.", ColumnIndex);
            }
        }

        #region Public Methods

        public override void Execute(IApplication appHost)
        {
            // The resolved element is viewed through the grid interface, not the header cell
            // interface, because HeaderClick takes the column index.
            IRadGridView gridView = ControlElement.CastAs<IRadGridView>();

            // Reads the field, which always holds the same value as ColumnIndex.
            gridView.HeaderClick(columnIndex);

        }

        public override void ToCode()
        {
            ToCodeTargetInvokeMethod("HeaderClick", ColumnIndex);
        }

        #endregion

    }
}
