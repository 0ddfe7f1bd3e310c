/*
 * Describes a check of a gauge custom tick mark's size, read as double values. It shares the
 * "customtickmark" tag base with GaugeCustomTickMarkTranslator. GetValueByProperty casts the
 * located element and returns TickHeight or TickWidth by name, and GetQuickTasks offers one quick
 * task for each of the two.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using RadControls = Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Gauge
{
	/// <summary>
	/// Serialized under this contract name; renaming it stops previously stored descriptors from
	/// matching.
	/// </summary>
	[Serializable]
	[DataContract(Name = "RadGaugeCustomTickMarkDimensionsVerification")]
	public class CustomTickMarkDimensionsVerification : RadControlDoublePropertyVerificationDescriptor, IQuickTasks
	{
		#region Constructors

		public CustomTickMarkDimensionsVerification()
			:
			base(
			"customtickmark", typeof(RadControls.GaugeCustomTickMark)) { }

		/// <summary>
		/// The caller supplies the description, so this one class serves both the height check and
		/// the width check.
		/// </summary>
		public CustomTickMarkDimensionsVerification(FrameworkElement element, object value, string propertyName, 
			string propertyDescription)
			:
			base(
			"customtickmark", element, value, typeof(RadControls.GaugeCustomTickMark), propertyName, 
			propertyDescription)
		{ }
		#endregion

		#region Property Handling Overrides

		/// <summary>
		/// Use this method to get current property values for the verifiable element.
		/// </summary>
		/// <param name="name">Property name to return value for.</param>
		protected override object GetValueByProperty(string name)
		{
			RadControls.GaugeCustomTickMark control	= ControlElement.CastAs<RadControls.GaugeCustomTickMark>();

			// Now perform property based verification
			switch (name)
			{
				// Matching is exact and case-sensitive: "TickHeight" returns the height, while
				// "tickheight" falls to the default branch and throws.
				case "TickHeight":
					return control.TickHeight;
				case "TickWidth":
					return control.TickWidth;
				default:
					throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
			}
		}
		#endregion

		#region IQuickTasks Members

		public IQuickTask[] GetQuickTasks()
		{
			return new IQuickTask[]{
				new CustomTickMarkHeightQuickTask(),
				new CustomTickMarkWidthQuickTask()};
		}
		#endregion
	}
}
