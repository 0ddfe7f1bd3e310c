/*
 * Records and verifies the LabelText of a ChartSeriesStackedSplineArea element as a string under
 * the "stackedsplinearea" key. ExtractData puts the current label text into the value store under
 * PropertyName. GetValueByProperty returns LabelText by name through a cast of ControlElement.
 * GetQuickTasks supplies one quick task.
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
	/// The label text is recorded from the spline area series and read back through the same
	/// type.
	/// </summary>
	[Serializable]
	[DataContract(Name = "RadChartStackedSplineAreaSeriesLabelTextVerification")]
	public class StackedSplineAreaSeriesLabelTextVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
	{
		/// <summary>
		/// Gives the base only the key and series type, with no element or value.
		/// </summary>
		public StackedSplineAreaSeriesLabelTextVerification() : base("stackedsplinearea", typeof(ChartSeriesStackedSplineArea))
		{ 
		}

		/// <summary>
		/// The description is fixed to "Stacked spline area series label text".
		/// </summary>
		public StackedSplineAreaSeriesLabelTextVerification(FrameworkElement element, Object value, string propertyName)
			: base("stackedsplinearea", element, value, typeof(ChartSeriesStackedSplineArea), propertyName, "Stacked spline area series label text")
		{   
		}

		// Extracts the Stacked spline area series label text
		protected override object GetValueByProperty(string name)
		{
			// The element is cast to ChartSeriesStackedSplineArea, as in ExtractData.
			ChartSeriesStackedSplineArea seriesElement = ControlElement.CastAs<ChartSeriesStackedSplineArea>();
		
			// Only "LabelText" is accepted; other names, including null, throw
			// InvalidOperationException.
			switch (name)
			{
				case "LabelText":
					return seriesElement.LabelText;

				default:
					throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
			}
		}

		/// <summary>
		/// Stores one value keyed by PropertyName and ignores hostApp. The element is read through
		/// As&lt;&gt; rather than the CastAs&lt;&gt; call in GetValueByProperty.
		/// </summary>
		public override void ExtractData(IApplication hostApp, DescriptorValueStore dataStore)
		{
			dataStore.Add(this.PropertyName, ControlElement.As<ChartSeriesStackedSplineArea>().LabelText);
		}

		public IQuickTask[] GetQuickTasks()
		{            
			// A single slot holding the label text quick task.
			IQuickTask[] tasks = new IQuickTask[1];
			tasks[0] = new StackedSplineAreaSeriesLabelTextQuickTask();

			return tasks;
		}            
	}
}
