/*
 * Verifies the ChartType of a ChartSeriesStackedBar100 element as a string property. Both
 * constructors hand the "stackedbar100" key and the series type to the string verification base.
 * GetValueByProperty casts ControlElement and maps a property name to its value. GetQuickTasks
 * offers the single quick task for this check.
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
	/// The DataContract Name, not the class name, identifies this type in serialized data, so
	/// renaming the class keeps old data readable while changing this Name would not.
	/// </summary>
	[Serializable]
	[DataContract(Name = "RadChartStackedBar100SeriesTypeVerification")]
	public class StackedBar100SeriesTypeVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
	{
		public StackedBar100SeriesTypeVerification() : base("stackedbar100", typeof(ChartSeriesStackedBar100))
		{ 
		}

		/// <summary>
		/// The description is fixed to "Series type" rather than taken from the caller.
		/// </summary>
		public StackedBar100SeriesTypeVerification(FrameworkElement element, Object value, string propertyName)
			: base("stackedbar100", element, value, typeof(ChartSeriesStackedBar100), propertyName, "Series type")
		{   
		}

		// Extracts the Stacked bar 100 series type
		protected override object GetValueByProperty(string name)
		{
			ChartSeriesStackedBar100 seriesElement = ControlElement.CastAs<ChartSeriesStackedBar100>();
		
			// Only "ChartType" is handled; any other name, null included, falls to the default and
			// throws.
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
			IQuickTask[] tasks = new IQuickTask[1];
			tasks[0] = new StackedBar100SeriesTypeQuickTask();

			return tasks;
		}            
	}
}
