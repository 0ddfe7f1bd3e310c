/*
 * Lists chart type names as lowercase enum members. Their values are implicit and start at 0 in
 * declaration order, so inserting a member renumbers every member after it.
 */
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	public enum DataBarTypes
	{
		raddatabar,
		radstackeddatabar,
		radstacked100databar

	}

	public enum RadTreeMapAndPivotMapTypes
	{
		radtreemap,
		radpivotmap
	}

	public enum BulletGraphTypes
	{
		radhorizontalbulletgraph,
		radverticalbulletgraph
	}

	public enum SparklineTypes
	{
		radareasparkline,
		radscattersparkline,
		radcolumnsparkline,
		radwinlosssparkline,
		radlinearsparkline
	}
}
