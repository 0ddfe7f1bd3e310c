using System.Linq.Expressions;
using System.Dynamic;
using Telerik.Windows.Data;

namespace ArtOfTest.WebAii.Design.UI
{
	/// <summary>
	/// A <see cref="FilterDescriptor{TModel}"/> extension able to update the FilteringExpression property.
	/// </summary>
	/// <typeparam name="T">The type of the filter target.</typeparam>
	public class DynamicExpressionFilterDescriptor<T> : FilterDescriptor<T>
	{
		/// <summary>
		/// Notifies that FilteringExpression was changed externally.
		/// </summary>
		public void NotifyFilteringExpressionChanged()
		{
			// Raises change notification for FilteringExpression so bound filters re-evaluate
			// after the expression changed outside the property setter.
			this.OnPropertyChanged("FilteringExpression");
		}
	}
}
