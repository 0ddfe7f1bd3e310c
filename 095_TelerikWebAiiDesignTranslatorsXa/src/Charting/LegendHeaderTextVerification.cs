namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
	using Telerik.WebAii.Design.Translators.Xaml.Common;
    using System.Runtime.Serialization;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using Telerik.WebAii.Controls.Xaml;


	#region LegendHeaderTextVerification

	/// <summary>
	/// VerificationDescriptor used to verify the legend header's text in RadChart
	/// </summary>
	[System.Serializable]
	[DataContract(Name = "RadChartLegendHeaderTextVerification")]
	public class LegendHeaderTextVerification : RadControlStringPropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
	{
		#region Constructors / Initializers

		/// <summary>
		/// Default Constructor for the LegendHeaderTextVerification
		/// </summary>
		public LegendHeaderTextVerification() : base("chartlegend", typeof(ChartLegend))	{	}

		/// <summary>
		/// LegendHeaderTextVerification Contructor
		/// </summary>
		/// <param name="element">The FrameworkElement object that represents the radchart legend's header</param>
		/// <param name="value">The value to be compared against</param>
		/// <param name="propertyName">The property to be verified</param>
		public LegendHeaderTextVerification(FrameworkElement element, object value, string propertyName)
			: base("chartlegend",
			element, value, typeof(ChartLegend), propertyName, "Chart legend header text") {}

		#endregion


		#region Protected Methods

		protected override object GetValueByProperty(string name)
		{
			// Reads the live control as the whole legend, the same key as the items count check.
			ChartLegend chartLegend = ControlElement.CastAs<ChartLegend>();

			switch (name)
			{
				// The header text comes from the legend itself, not from a child element.
				case "HeaderText":
					return chartLegend.HeaderText;
			}

			// Any other property name is a programming error, so it throws instead of returning
			// null.
			throw new System.InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
		}

		#endregion

		#region IQuickTasks Members

		public ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
		{
			ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] tasks =
				new ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[1];

			// Exactly one quick task, so the array is sized to one.
			tasks[0] = new LegendHeaderTextQuickTask();

			return tasks;
		}

		#endregion
	}
	#endregion
}
