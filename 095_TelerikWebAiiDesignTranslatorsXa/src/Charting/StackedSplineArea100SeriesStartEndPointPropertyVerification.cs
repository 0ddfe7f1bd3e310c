/*
 * Verifies the start and end point coordinates of a ChartSeriesStackedSplineArea100 element as
 * doubles through the double verification base. One descriptor class covers four properties: the
 * caller picks one through propertyName and supplies its description. GetValueByProperty returns
 * StartPointX, StartPointY, EndPointX or EndPointY. GetQuickTasks offers one quick task per
 * coordinate.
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
	[DataContract(Name = "RadChartStackedSplineArea100SeriesStartEndPointPropertyVerification")]
	public class StackedSplineArea100SeriesStartEndPointPropertyVerification : RadControlDoublePropertyVerificationDescriptor, IQuickTasks
	{
		public StackedSplineArea100SeriesStartEndPointPropertyVerification() : base("stackedsplinearea100", typeof(ChartSeriesStackedSplineArea100))
		{ 
		}

		/// <summary>
		/// The description comes from the caller because the four coordinate properties share this
		/// class and each needs its own text.
		/// </summary>
		public StackedSplineArea100SeriesStartEndPointPropertyVerification(FrameworkElement element, Object value, string propertyName, string propertyDescription)
			: base("stackedsplinearea100", element, value, typeof(ChartSeriesStackedSplineArea100), propertyName, propertyDescription)
		{   
		}

		// Extracts the spline area series start and end point properties
		protected override object GetValueByProperty(string name)
		{
			ChartSeriesStackedSplineArea100 seriesElement = ControlElement.CastAs<ChartSeriesStackedSplineArea100>();
		
			// Exactly four names are accepted, matched case-sensitively; for example "startPointX"
			// falls to the default and throws.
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
			// The slots are ordered start X, start Y, end X, end Y, matching the switch cases, and
			// the array size of 4 must match the slots filled.
			IQuickTask[] tasks = new IQuickTask[4];
			tasks[0] = new StackedSplineArea100SeriesStartPointXPropertyQuickTask();
			tasks[1] = new StackedSplineArea100SeriesStartPointYPropertyQuickTask();
			tasks[2] = new StackedSplineArea100SeriesEndPointXPropertyQuickTask();
			tasks[3] = new StackedSplineArea100SeriesEndPointYPropertyQuickTask();

			return tasks;
		}
	}
}
