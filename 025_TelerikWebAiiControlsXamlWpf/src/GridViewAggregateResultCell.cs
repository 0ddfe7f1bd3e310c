/*
 * Represents one aggregate result cell as a content control and exposes its AggregateName, which
 * is read from and written to the live element through an automation property.
 */
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml.GridView.GroupRow;
using ContentControl = ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentControl;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	#region Class: GridViewAggregateResultCell

	public class GridViewAggregateResultCell : ContentControl, IGridViewAggregateResultCell
	{
		#region Xaml Tag Name

		#endregion

		#region Automation Properties

		/// <summary>
		/// A shared static descriptor for the remote string property "AggregateName"; both
		/// accessors of AggregateName go through it.
		/// </summary>
		private static AutomationProperty aggregateNameProperty = new AutomationProperty("AggregateName", typeof(string));

		#endregion

		#region Ctors

		public GridViewAggregateResultCell()
		{

		}

		#endregion

		#region Public Methods
		#endregion

		#region Private Methods
		#endregion

		#region IGridViewAggregateResultCell Implementation
		#endregion

		#region Properties

		public string AggregateName
		{
			// A null value passes the cast as null, but a value of any type other than string
			// throws InvalidCastException.
			get { return (string)GetProperty(aggregateNameProperty); }
			set { SetProperty(aggregateNameProperty, value); }
		}
		#endregion

		#region Action Methods
		#endregion

		#region Event Subscription Methods

		#endregion

		#region Sync Methods

		#endregion

		#region Client Validation Methods

		#endregion

		#region Server Validation Methods

		#endregion

		#region Privates
		#endregion
	}
	#endregion
}
