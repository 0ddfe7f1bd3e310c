/*
 * Verifies the ChartType of a ChartSeriesStackedSplineArea element as a string under the
 * "stackedsplinearea" key. GetValueByProperty casts ControlElement to that type and returns
 * ChartType. GetQuickTasks exposes one quick task.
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
	/// This DataContract Name identifies the type in serialized data and must stay distinct from
	/// the "100" variant's name.
	/// </summary>
	[Serializable]
	[DataContract(Name = "RadChartStackedSplineAreaSeriesTypeVerification")]
	public class StackedSplineAreaSeriesTypeVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
	{
		public StackedSplineAreaSeriesTypeVerification() : base("stackedsplinearea", typeof(ChartSeriesStackedSplineArea))
		{ 
		}

		/// <summary>
		/// The description is fixed to "Series type".
		/// </summary>
		public StackedSplineAreaSeriesTypeVerification(FrameworkElement element, Object value, string propertyName)
			: base("stackedsplinearea", element, value, typeof(ChartSeriesStackedSplineArea), propertyName, "Series type")
		{   
		}

		// Extracts the Stacked spline area series type
		protected override object GetValueByProperty(string name)
		{
			ChartSeriesStackedSplineArea seriesElement = ControlElement.CastAs<ChartSeriesStackedSplineArea>();
		
			// Only "ChartType" is handled; any other name, null included, throws
			// InvalidOperationException.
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
			// One slot for the single handled property.
			IQuickTask[] tasks = new IQuickTask[1];
			tasks[0] = new StackedSplineAreaSeriesTypeQuickTask();

			return tasks;
		}            
	}
}
