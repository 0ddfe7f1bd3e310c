namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
	using Telerik.WebAii.Design.Translators.Xaml.Common;
    using System.Runtime.Serialization;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using Telerik.WebAii.Controls.Xaml;


	#region LegendItemTextVerification

	/// <summary>
	/// VerificationDescriptor used to verify a legend item's text
	/// </summary>
	[System.Serializable]
	[DataContract(Name = "RadChartLegendItemTextVerification")]
	public class LegendItemTextVerification : RadControlStringPropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
	{
		#region Constructors / Initializers

		/// <summary>
		/// Default Constructor for LegendItemTextVerification
		/// </summary>
		public LegendItemTextVerification() : base("chartlegenditem", typeof(ChartLegendItem))	{	}

		/// <summary>
		/// LegendItemTextVerification Constructor
		/// </summary>
		/// <param name="element">The FrameworkElement object that represents the legend item</param>
		/// <param name="value">The value to be compared against</param>
		/// <param name="propertyName">The property to be verified</param>
		public LegendItemTextVerification(FrameworkElement element, object value, string propertyName)
			: base("chartlegenditem",
			element, value, typeof(ChartLegendItem), propertyName, "Legend item text")	{	}

		#endregion

		#region Protected Methods

		protected override object GetValueByProperty(string name)
		{
			// Reads the live control as a legend item.
			ChartLegendItem chartLegendItem = ControlElement.CastAs<ChartLegendItem>();

			switch (name)
			{
				case "Text":
					// The cast to FrameworkElement selects the base element's Text rather than any
					// member on the legend item type.
					return ((FrameworkElement)chartLegendItem).Text;
			}

			// Any other property name is a programming error, so it throws instead of returning
			// null.
			throw new System.InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
		}
		#endregion

		
		#region IQuickTasks Members

		/// <summary>
		/// Return legend item's verification quick tasks
		/// </summary>
		/// <returns>A collection of Quick Tasks</returns>
		public ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
		{
			ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] tasks =
				new ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[1];

			// Exactly one quick task, so the array is sized to one.
			tasks[0] = new LegendItemTextQuickTask();

			return tasks;
		}

		#endregion

	}

	#endregion
}
