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
	/// The label text is recorded from the spline area 100 series and read back through the
	/// same series type.
	/// </summary>
	[Serializable]
	[DataContract(Name = "RadChartStackedSplineArea100SeriesLabelTextVerification")]
	public class StackedSplineArea100SeriesLabelTextVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
	{
		/// <summary>
		/// Passes only the tag and the expected series type.
		/// </summary>
		public StackedSplineArea100SeriesLabelTextVerification() : base("stackedsplinearea100", typeof(ChartSeriesStackedSplineArea100))
		{ 
		}

		/// <summary>
		/// The description is fixed, and the property name comes from the caller.
		/// </summary>
		public StackedSplineArea100SeriesLabelTextVerification(FrameworkElement element, Object value, string propertyName)
			: base("stackedsplinearea100", element, value, typeof(ChartSeriesStackedSplineArea100), propertyName, "Stacked spline area 100 series label text")
		{   
		}

		// Extracts the Stacked spline area 100 series label text
		protected override object GetValueByProperty(string name)
		{
			// The element is cast to the same series type used in ExtractData.
			ChartSeriesStackedSplineArea100 seriesElement = ControlElement.CastAs<ChartSeriesStackedSplineArea100>();
		
			switch (name)
			{
				case "LabelText":
					return seriesElement.LabelText;

				default:
					// Only "LabelText" is handled, and any other name throws.
					throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
			}
		}

		/// <summary>
		/// The value is stored under PropertyName, which must be "LabelText" for GetValueByProperty
		/// to accept it.
		/// </summary>
		public override void ExtractData(IApplication hostApp, DescriptorValueStore dataStore)
		{
			dataStore.Add(this.PropertyName, ControlElement.As<ChartSeriesStackedSplineArea100>().LabelText);
		}

		/// <summary>
		/// A single quick task is offered.
		/// </summary>
		public IQuickTask[] GetQuickTasks()
		{            
			IQuickTask[] tasks = new IQuickTask[1];
			tasks[0] = new StackedSplineArea100SeriesLabelTextQuickTask();

			return tasks;
		}            
	}
}
