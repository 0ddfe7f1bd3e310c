/*
 * Records and verifies the LabelText of a ChartSeriesStackedSpline element as a string under the
 * "stackedspline" key. ExtractData puts the current label text into the value store under
 * PropertyName. GetValueByProperty returns LabelText by name after casting ControlElement.
 * GetQuickTasks offers one quick task.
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
	/// The label text is recorded from the stacked spline series and read back through the
	/// same series type.
	/// </summary>
	[Serializable]
	[DataContract(Name = "RadChartStackedSplineSeriesLabelTextVerification")]
	public class StackedSplineSeriesLabelTextVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
	{
		/// <summary>
		/// Gives the base only the "stackedspline" key and series type.
		/// </summary>
		public StackedSplineSeriesLabelTextVerification() : base("stackedspline", typeof(ChartSeriesStackedSpline))
		{ 
		}

		/// <summary>
		/// The description is fixed to "Stacked spline series label text"; element and expected
		/// value come from the caller.
		/// </summary>
		public StackedSplineSeriesLabelTextVerification(FrameworkElement element, Object value, string propertyName)
			: base("stackedspline", element, value, typeof(ChartSeriesStackedSpline), propertyName, "Stacked spline series label text")
		{   
		}

		// Extracts the Stacked spline series label text
		protected override object GetValueByProperty(string name)
		{
			// The element is cast to ChartSeriesStackedSpline, as in ExtractData.
			ChartSeriesStackedSpline seriesElement = ControlElement.CastAs<ChartSeriesStackedSpline>();
		
			// Only "LabelText" is accepted; any other name, including null, throws with the name
			// in the message.
			switch (name)
			{
				case "LabelText":
					return seriesElement.LabelText;

				default:
					throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
			}
		}

		/// <summary>
		/// Adds one entry keyed by PropertyName and does not use hostApp. The element is read
		/// through As&lt;&gt;, unlike the CastAs&lt;&gt; call in GetValueByProperty.
		/// </summary>
		public override void ExtractData(IApplication hostApp, DescriptorValueStore dataStore)
		{
			dataStore.Add(this.PropertyName, ControlElement.As<ChartSeriesStackedSpline>().LabelText);
		}

		public IQuickTask[] GetQuickTasks()
		{            
			// The array size must equal the slots filled, or a null task would be returned.
			IQuickTask[] tasks = new IQuickTask[1];
			tasks[0] = new StackedSplineSeriesLabelTextQuickTask();

			return tasks;
		}            
	}
}
