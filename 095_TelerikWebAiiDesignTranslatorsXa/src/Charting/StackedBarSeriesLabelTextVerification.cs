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
	/// The label text is stored from the series and read back through the same series type.
	/// </summary>
	[Serializable]
	[DataContract(Name = "RadChartStackedBarSeriesLabelTextVerification")]
	public class StackedBarSeriesLabelTextVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
	{
		public StackedBarSeriesLabelTextVerification() : base("stackedbar", typeof(ChartSeriesStackedBar))
		{ 
		}

		public StackedBarSeriesLabelTextVerification(FrameworkElement element, Object value, string propertyName)
			: base("stackedbar", element, value, typeof(ChartSeriesStackedBar), propertyName, "Stacked bar series label text")
		{   
		}

		/// <summary>
		/// The value is recorded under PropertyName, so it must be the same name that
		/// GetValueByProperty accepts ("LabelText").
		/// </summary>
		public override void ExtractData(IApplication hostApp, DescriptorValueStore dataStore)
		{
			// Here the element is read as the stacked bar series, as GetValueByProperty also casts
			// it to ChartSeriesStackedBar.
			dataStore.Add(this.PropertyName, ControlElement.As<ChartSeriesStackedBar>().LabelText);
		}

		// Extracts the Stacked bar series label text
		protected override object GetValueByProperty(string name)
		{
			// The element is cast to the same series type used in ExtractData.
			ChartSeriesStackedBar seriesElement = ControlElement.CastAs<ChartSeriesStackedBar>();
		
			switch (name)
			{
				case "LabelText":
					return seriesElement.LabelText;

				default:
					// Only "LabelText" is handled, and any other name throws.
					throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
			}
		}

		public IQuickTask[] GetQuickTasks()
		{            
			IQuickTask[] tasks = new IQuickTask[1];
			tasks[0] = new StackedBarSeriesLabelTextQuickTask();

			return tasks;
		}
	}
}
