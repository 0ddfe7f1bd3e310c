/*
 * Verifies the ChartType of a ChartSeriesStackedSplineArea100 element as a string under the
 * "stackedsplinearea100" key. GetValueByProperty casts ControlElement to that type and returns
 * ChartType. GetQuickTasks provides the single matching quick task.
 */
using System;
using System.Runtime.Serialization;
using System.Windows.Forms;

using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;

using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Controls.Xaml.Charting.Series;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
	/// <summary>
	/// The DataContract Name is what serialized data refers to, so it must stay unchanged even if
	/// the class is renamed.
	/// </summary>
	[Serializable]
	[DataContract(Name = "RadChartStackedSplineArea100SeriesTypeVerification")]
	public class StackedSplineArea100SeriesTypeVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
	{
		public StackedSplineArea100SeriesTypeVerification() : base("stackedsplinearea100", typeof(ChartSeriesStackedSplineArea100))
		{ 
		}

		/// <summary>
		/// The description is fixed to "Series type"; element, expected value and property name
		/// come from the caller.
		/// </summary>
		public StackedSplineArea100SeriesTypeVerification(FrameworkElement element, Object value, string propertyName)
			: base("stackedsplinearea100", element, value, typeof(ChartSeriesStackedSplineArea100), propertyName, "Series type")
		{   
		}

		// Extracts the Stacked spline area 100 series type
		protected override object GetValueByProperty(string name)
		{
			ChartSeriesStackedSplineArea100 seriesElement = ControlElement.CastAs<ChartSeriesStackedSplineArea100>();
		
			// Only "ChartType" is handled; any other name, null included, throws.
			switch (name)
			{
				case "ChartType":
					return seriesElement.ChartType;

				default:
					throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
			}
		}

		public IQuickTask[] GetQuickTasks()
		{            
			// One slot for the one handled property.
			IQuickTask[] tasks = new IQuickTask[1];
			tasks[0] = new StackedSplineArea100SeriesTypeQuickTask();

			return tasks;
		}            
	}
}
