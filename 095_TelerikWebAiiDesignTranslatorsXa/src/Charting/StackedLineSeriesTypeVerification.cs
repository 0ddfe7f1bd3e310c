/*
 * Verifies the ChartType of a ChartSeriesStackedLine element as a string, under the "stackedline"
 * key. GetValueByProperty casts ControlElement to that type and returns ChartType. GetQuickTasks
 * offers one quick task.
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
	[DataContract(Name = "RadChartStackedLineSeriesTypeVerification")]
	public class StackedLineSeriesTypeVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
	{
		public StackedLineSeriesTypeVerification() : base("stackedline", typeof(ChartSeriesStackedLine))
		{ 
		}

		/// <summary>
		/// The description is fixed to "Series type" and is shared in wording with the other type
		/// descriptors.
		/// </summary>
		public StackedLineSeriesTypeVerification(FrameworkElement element, Object value, string propertyName)
			: base("stackedline", element, value, typeof(ChartSeriesStackedLine), propertyName, "Series type")
		{   
		}

		// Extracts the Stacked line series type
		protected override object GetValueByProperty(string name)
		{
			ChartSeriesStackedLine seriesElement = ControlElement.CastAs<ChartSeriesStackedLine>();
		
			// Only "ChartType" is accepted; every other name, including null, throws
			// InvalidOperationException with the name in its message.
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
			// The array size must match the slots filled, or a null entry is returned.
			IQuickTask[] tasks = new IQuickTask[1];
			tasks[0] = new StackedLineSeriesTypeQuickTask();

			return tasks;
		}            
	}
}
