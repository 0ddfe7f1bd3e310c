using System.ComponentModel;
using System.Windows;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {
	/// <summary>
	/// Encapsulates another <see cref="IDataFilter">data filter</see> that tests whether a <see cref="ICategoryDataAccessor"/> or a <see cref="ICategoryEditorDataAccessor"/>
	/// has no filtered properties based on the contained filter, and if that is the case, the <see cref="ICategoryDataAccessor"/> or a <see cref="ICategoryEditorDataAccessor"/> 
	/// is itself filtered.
	/// </summary>
	[DesignTimeVisible(false)]
	public class EmptyAccessorFilterGroup : DataFilterSingleChildBase {

		/// <summary>
		/// Initializes a new instance of the <see cref="EmptyAccessorFilterGroup" /> class.
		/// </summary>
		public EmptyAccessorFilterGroup() : this(true) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EmptyAccessorFilterGroup" /> class.
		/// </summary>
		public EmptyAccessorFilterGroup(bool setDataFilterAsLogicalChild) : base(setDataFilterAsLogicalChild) {
		}

		/// <summary>
		/// Determines whether the specified value is filtered.
		/// </summary>
		/// <param name="dataAccessor">The <see cref="IDataAccessor"/> to test.</param>
		/// <returns>
		/// <c>true</c> if the value is filtered; otherwise, <c>false</c>.
		/// </returns>
		public override bool Filter(IDataAccessor dataAccessor) {
			if ((dataAccessor != null) && (DataFilter != null) && (IsEnabled)) {
				var categoryDataAccessor = dataAccessor as ICategoryDataAccessor;
				if (categoryDataAccessor != null) {
					bool anyUnfiltered = false;
					foreach (IDataAccessor accessor in categoryDataAccessor.Accessors) {
						if (!DataFilter.Filter(accessor)) {
							anyUnfiltered = true;
							break;
						}
					}
					if (anyUnfiltered) return DataFilter.Filter(categoryDataAccessor);
					return true;
				}
				else {
					var categoryEditorDataAccessor = dataAccessor as ICategoryEditorDataAccessor;
					if (categoryEditorDataAccessor != null) {
						bool anyUnfiltered = false;
						foreach (IPropertyDataAccessor propertyDataAccessor in categoryEditorDataAccessor.Properties) {
							if (!DataFilter.Filter(propertyDataAccessor)) {
								anyUnfiltered = true;
								break;
							}
						}
						if (anyUnfiltered) return DataFilter.Filter(categoryEditorDataAccessor);
						return true;
					}
					else return DataFilter.Filter(dataAccessor);
				}
			}
			return false;
		}

	}

}
