/*
 * Records and verifies the LabelText of a ChartSeriesStackedLine element as a string. ExtractData
 * stores the current label text under this descriptor's PropertyName. GetValueByProperty later
 * reads the same property by name through a cast of ControlElement. GetQuickTasks exposes one
 * quick task.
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
	/// The label text is recorded from the stacked line series and read back through the
	/// same series type.
	/// </summary>
	[Serializable]
	[DataContract(Name = "RadChartStackedLineSeriesLabelTextVerification")]
	public class StackedLineSeriesLabelTextVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
	{
		/// <summary>
		/// Gives the base only the "stackedline" key and series type.
		/// </summary>
		public StackedLineSeriesLabelTextVerification() : base("stackedline", typeof(ChartSeriesStackedLine))
		{ 
		}

		/// <summary>
		/// The description is fixed to "Stacked line series label text"; element and value come
		/// from the caller.
		/// </summary>
		public StackedLineSeriesLabelTextVerification(FrameworkElement element, Object value, string propertyName)
			: base("stackedline", element, value, typeof(ChartSeriesStackedLine), propertyName, "Stacked line series label text")
		{   
		}

		// Extracts the Stacked line series label text
		protected override object GetValueByProperty(string name)
		{
			// The element is cast to ChartSeriesStackedLine, as in ExtractData.
			ChartSeriesStackedLine seriesElement = ControlElement.CastAs<ChartSeriesStackedLine>();
		
			// Only "LabelText" is handled; any other name, null included, throws.
			switch (name)
			{
				case "LabelText":
					return seriesElement.LabelText;

				default:
					throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
			}
		}

		/// <summary>
		/// Adds a single entry keyed by PropertyName, so the stored value follows whatever name the
		/// descriptor was built with; hostApp is not used. The element is read through As&lt;&gt;
		/// here, while GetValueByProperty uses CastAs&lt;&gt;.
		/// </summary>
		public override void ExtractData(IApplication hostApp, DescriptorValueStore dataStore)
		{
			dataStore.Add(this.PropertyName, ControlElement.As<ChartSeriesStackedLine>().LabelText);
		}

		public IQuickTask[] GetQuickTasks()
		{            
			// A one-slot array holding the label text quick task.
			IQuickTask[] tasks = new IQuickTask[1];
			tasks[0] = new StackedLineSeriesLabelTextQuickTask();

			return tasks;
		}            
	}
}
