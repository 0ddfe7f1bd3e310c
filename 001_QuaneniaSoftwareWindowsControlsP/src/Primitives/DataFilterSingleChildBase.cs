using QuaneniaSoftware.Windows;
using System.Collections;
using System.Windows;
using System.Windows.Markup;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {
	/// <summary>
	/// Encapsulates a <see cref="IDataFilter">data filter</see>.
	/// </summary>
	[ContentProperty("DataFilter")]
	public abstract class DataFilterSingleChildBase : DataFilter {

		private bool setDataFilterAsLogicalChild;

		/// <summary>
		/// Identifies the <see cref="DataFilter"/> dependency property. 
		/// </summary>
		public static readonly DependencyProperty DataFilterProperty = DependencyProperty.Register("DataFilter", typeof(IDataFilter), typeof(DataFilterSingleChildBase), new FrameworkPropertyMetadata(null, DataFilterSingleChildBase.OnDataFilterChanged));

		/// <summary>
		/// Initializes a new instance of the <see cref="DataFilterSingleChildBase"/> class.
		/// </summary>
		protected DataFilterSingleChildBase(bool setDataFilterAsLogicalChild) {
			this.setDataFilterAsLogicalChild = setDataFilterAsLogicalChild;
		}

		/// <summary>
		/// Called when the value of the <see cref="DataFilter"/> dependency property changes.
		/// </summary>
		/// <param name="d">The dependency object that was changed.</param>
		/// <param name="args">The dependency property change event arguments.</param>
		private static void OnDataFilterChanged(DependencyObject d, DependencyPropertyChangedEventArgs args) {

			DataFilterSingleChildBase filterGroup = (DataFilterSingleChildBase)d;
			if (filterGroup.setDataFilterAsLogicalChild) {
				if (args.OldValue != null) filterGroup.RemoveLogicalChild(args.OldValue);
				if (args.NewValue != null) filterGroup.AddLogicalChild(args.NewValue);
			}
			filterGroup.OnFilterChanged();
		}

		/// <summary>
		/// Gets or sets the data filter.
		/// </summary>
		public IDataFilter DataFilter {
			get { return (IDataFilter)GetValue(DataFilterProperty); }
			set { SetValue(DataFilterProperty, value); }
		}

		/// <summary>
		/// Gets an enumerator to the logical child objects of this <see cref="DataFilter"/>.
		/// </summary>
		/// <value>An <see cref="IEnumerator"/> to the logical children of this <see cref="DataFilter"/>.</value>
		protected override IEnumerator LogicalChildren {
			get { return LogicalTreeHelperExtended.Merge(base.LogicalChildren, DataFilter); }
		}

	}

}
