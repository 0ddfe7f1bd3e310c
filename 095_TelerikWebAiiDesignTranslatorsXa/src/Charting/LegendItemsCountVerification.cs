namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
	using Telerik.WebAii.Design.Translators.Xaml.Common;
    using System.Runtime.Serialization;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using Telerik.WebAii.Controls.Xaml;


	#region LegendItemsCountVerification

	/// <summary>
	/// VerificationDescriptor used to verify the count of the legend items in RadChart
	/// </summary>
	[System.Serializable]
	[DataContract(Name = "RadChartLegendItemsCountVerification")]
	public class LegendItemsCountVerification : RadControlIntegerPropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
	{
		#region Constructors / Initializers

		/// <summary>
		/// Default Constructor for LegendItemsCountVerification
		/// </summary>
		public LegendItemsCountVerification() : base("chartlegend", typeof(ChartLegend))	{	}

		/// <summary>
		/// LegendItemsCountVerification Constructor
		/// </summary>
		/// <param name="element">The FrameworkElement object that represents the radchart legend</param>
		/// <param name="value">The value to be compared against</param>
		/// <param name="propertyName">The property to be verified</param>
		public LegendItemsCountVerification(FrameworkElement element, object value, string propertyName)
			: base("chartlegend",
			element, value, typeof(ChartLegend), propertyName, "Chart legend items count")	{	}

		#endregion

		#region Protected Methods

		/// <summary>
		/// Get the value of the given property name
		/// </summary>
		/// <param name="name">The name of the property</param>
		/// <returns>The value of the property</returns>
		protected override object GetValueByProperty(string name)
		{
			// Reads the live control as the whole legend, keyed "chartlegend", not as a single
			// item.
			ChartLegend chartLegend = ControlElement.CastAs<ChartLegend>();

			switch (name)
			{
				// Counts legend entries; an empty legend yields 0, which the integer base compares
				// as a number.
				case "Items.Count":
					return chartLegend.Items.Count;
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
			tasks[0] = new LegendItemsCountQuickTask();

			return tasks;
		}

		#endregion
	}
	#endregion
}
