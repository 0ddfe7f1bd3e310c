namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
	using Telerik.WebAii.Design.Translators.Xaml.Common;
    using System.Runtime.Serialization;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using Telerik.WebAii.Controls.Xaml;


	#region LegendItemColorVerification

	/// <summary>
	/// VerificationDescriptor used to verify a legend item's color
	/// </summary>
	[System.Serializable]
	[DataContract(Name = "RadChartLegendItemColorVerification")]
	public class LegendItemColorVerification : RadControlStringPropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
	{
		#region Constructors / Initializers

		/// <summary>
		/// Default Constructor for the LegendItemColorVerification
		/// </summary>
		public LegendItemColorVerification() : base("chartlegenditem", typeof(ChartLegendItem)) { }

		/// <summary>
		/// LegendItemColorVerification Constructor
		/// </summary>
		/// <param name="element">The FrameworkElement object that represents the legend item</param>
		/// <param name="value">The value to be compared against</param>
		/// <param name="propertyName">The property to be verified</param>
		public LegendItemColorVerification(FrameworkElement element, object value, string propertyName)
			: base("chartlegenditem",
			element, value, typeof(ChartLegendItem), propertyName, "Legend item color")
		{ }

		#endregion

		#region Protected Methods

		/// <summary>
		/// Get the value of the given property name
		/// </summary>
		/// <param name="name">The name of the property</param>
		/// <returns>The value of the property</returns>
		protected override object GetValueByProperty(string name)
		{
			// Reads the live control as a legend item; the key "chartlegenditem" passed to the
			// base ties this descriptor to that element.
			ChartLegendItem chartLegendItem = ControlElement.CastAs<ChartLegendItem>();

			switch (name)
			{
				// The property name has to match this case exactly, since the name is stored with
				// the descriptor.
				case "SelectedColorValue":
					return chartLegendItem.SelectedColorValue;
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
			tasks[0] = new LegendItemColorQuickTask();

			return tasks;
		}

		#endregion
	}
	#endregion
}
