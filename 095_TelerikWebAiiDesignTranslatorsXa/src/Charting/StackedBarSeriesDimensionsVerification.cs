/*
 * Verifies BarHeight and BarWidth of a ChartSeriesStackedBar element as double properties through
 * the double verification base. One descriptor class serves both dimensions: the caller picks
 * which through propertyName and supplies the matching description. GetValueByProperty returns the
 * requested dimension, and GetQuickTasks offers one quick task per dimension.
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
	[DataContract(Name = "RadChartStackedBarSeriesDimensionsVerification")]
	public class StackedBarSeriesDimensionsVerification : RadControlDoublePropertyVerificationDescriptor, IQuickTasks
	{
		public StackedBarSeriesDimensionsVerification() : base("stackedbar", typeof(ChartSeriesStackedBar))
		{ 
		}

		/// <summary>
		/// Unlike the string-based descriptors, the description comes from the caller, because this
		/// class covers two properties that need different descriptions.
		/// </summary>
		public StackedBarSeriesDimensionsVerification(FrameworkElement element, Object value, string propertyName, string propertyDescription)
			: base("stackedbar", element, value, typeof(ChartSeriesStackedBar), propertyName, propertyDescription)
		{   
		}

		// Extracts the Stacked bar series dimensions
		protected override object GetValueByProperty(string name)
		{
			ChartSeriesStackedBar seriesElement = ControlElement.CastAs<ChartSeriesStackedBar>();
		
			// "BarHeight" and "BarWidth" are the only accepted names; the match is exact and
			// case-sensitive, so "barHeight" throws.
			switch (name)
			{
				case "BarHeight":
					return seriesElement.BarHeight;

				case "BarWidth":
					return seriesElement.BarWidth;

				default:
					throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
			}
		}

		public IQuickTask[] GetQuickTasks()
		{            
			// Two slots, one per handled property; adding a case to the switch needs a matching
			// slot and size here.
			IQuickTask[] tasks = new IQuickTask[2];
			tasks[0] = new StackedBarSeriesBarHeightQuickTask();
			tasks[1] = new StackedBarSeriesBarWidthQuickTask();

			return tasks;
		}            
	}
}
