/*
 * Verifies the series color of a ChartSeriesStackedLine element as a string property under the
 * "stackedline" key. GetValueByProperty casts ControlElement to that type and returns
 * StackedLineSeriesColorValue, and GetQuickTasks provides the one matching quick task.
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
	[DataContract(Name = "RadChartStackedLineSeriesColorVerification")]
	public class StackedLineSeriesColorVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
	{
		/// <summary>
		/// Gives the base only the key and series type; there is no element, value or property name
		/// yet.
		/// </summary>
		public StackedLineSeriesColorVerification() : base("stackedline", typeof(ChartSeriesStackedLine))
		{ 
		}

		/// <summary>
		/// The description is fixed to "Stacked line series color" instead of coming from the
		/// caller.
		/// </summary>
		public StackedLineSeriesColorVerification(FrameworkElement element, Object value, string propertyName)
			: base("stackedline", element, value, typeof(ChartSeriesStackedLine), propertyName, "Stacked line series color")
		{   
		}

		// Extracts the Stacked line series color
		protected override object GetValueByProperty(string name)
		{
			ChartSeriesStackedLine seriesElement = ControlElement.CastAs<ChartSeriesStackedLine>();
		
			// Only "StackedLineSeriesColorValue" is handled; every other name, including null,
			// throws.
			switch (name)
			{
				case "StackedLineSeriesColorValue":
					return seriesElement.StackedLineSeriesColorValue;

				default:
					throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
			}
		}

		public IQuickTask[] GetQuickTasks()
		{            
			// One slot for the single handled property; the size must match the slots filled.
			IQuickTask[] tasks = new IQuickTask[1];
			tasks[0] = new StackedLineSeriesColorQuickTask();

			return tasks;
		}            
	}
}
