/*
 * Verifies the series color of a ChartSeriesStackedBar element as a string property, keyed as
 * "stackedbar". GetValueByProperty casts ControlElement to that series type and returns
 * StackedBarSeriesColorValue for the one name it handles. GetQuickTasks exposes one matching quick
 * task.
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
	[DataContract(Name = "RadChartStackedBarSeriesColorVerification")]
	public class StackedBarSeriesColorVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
	{
		/// <summary>
		/// Gives the base only the key and series type, with no element, expected value or property
		/// name.
		/// </summary>
		public StackedBarSeriesColorVerification() : base("stackedbar", typeof(ChartSeriesStackedBar))
		{ 
		}

		/// <summary>
		/// The description passed to the base is fixed here instead of coming from the caller.
		/// </summary>
		public StackedBarSeriesColorVerification(FrameworkElement element, Object value, string propertyName)
			: base("stackedbar", element, value, typeof(ChartSeriesStackedBar), propertyName, "Stacked bar series color")
		{   
		}

		// Extracts the Stacked bar series color
		protected override object GetValueByProperty(string name)
		{
			ChartSeriesStackedBar seriesElement = ControlElement.CastAs<ChartSeriesStackedBar>();
		
			// A name other than "StackedBarSeriesColorValue", null included, reaches the default
			// and throws, so each new property needs its own case.
			switch (name)
			{
				case "StackedBarSeriesColorValue":
					return seriesElement.StackedBarSeriesColorValue;

				default:
					throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
			}
		}

		public IQuickTask[] GetQuickTasks()
		{            
			// The array size must equal the number of slots filled, or a null entry is returned.
			IQuickTask[] tasks = new IQuickTask[1];
			tasks[0] = new StackedBarSeriesColorQuickTask();

			return tasks;
		}            
	}
}
