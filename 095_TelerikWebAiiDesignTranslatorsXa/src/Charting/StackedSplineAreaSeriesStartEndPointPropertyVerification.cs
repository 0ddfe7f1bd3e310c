/*
 * Verifies the start and end point coordinates of a ChartSeriesStackedSplineArea element as
 * doubles under the "stackedsplinearea" key. One descriptor class covers four coordinates: the
 * caller selects one with propertyName and passes its description. GetValueByProperty returns the
 * chosen coordinate. GetQuickTasks offers a quick task for each coordinate.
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
	[Serializable]
	[DataContract(Name = "RadChartStackedSplineAreaSeriesStartEndPointPropertyVerification")]
	public class StackedSplineAreaSeriesStartEndPointPropertyVerification : RadControlDoublePropertyVerificationDescriptor, IQuickTasks
	{
		public StackedSplineAreaSeriesStartEndPointPropertyVerification() : base("stackedsplinearea", typeof(ChartSeriesStackedSplineArea))
		{ 
		}

		/// <summary>
		/// The description is taken from the caller because the same class serves four different
		/// coordinate properties.
		/// </summary>
		public StackedSplineAreaSeriesStartEndPointPropertyVerification(FrameworkElement element, Object value, string propertyName, string propertyDescription)
			: base("stackedsplinearea", element, value, typeof(ChartSeriesStackedSplineArea), propertyName, propertyDescription)
		{   
		}

		// Extracts the spline area series start and end point properties
		protected override object GetValueByProperty(string name)
		{
			ChartSeriesStackedSplineArea seriesElement = ControlElement.CastAs<ChartSeriesStackedSplineArea>();
		
			// Four names are handled, matched exactly; any other name, null included, throws.
			switch (name)
			{
				case "StartPointX":
					return seriesElement.StartPointX;

				case "StartPointY":
					return seriesElement.StartPointY;

				case "EndPointX":
					return seriesElement.EndPointX;

				case "EndPointY":
					return seriesElement.EndPointY;

				default:
					throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
			}
		}

		public IQuickTask[] GetQuickTasks()
		{            
			// The order is start X, start Y, end X, end Y, as in the switch, and the array size
			// must match the slots filled.
			IQuickTask[] tasks = new IQuickTask[4];
			tasks[0] = new StackedSplineAreaSeriesStartPointXPropertyQuickTask();
			tasks[1] = new StackedSplineAreaSeriesStartPointYPropertyQuickTask();
			tasks[2] = new StackedSplineAreaSeriesEndPointXPropertyQuickTask();
			tasks[3] = new StackedSplineAreaSeriesEndPointYPropertyQuickTask();

			return tasks;
		}
	}
}
