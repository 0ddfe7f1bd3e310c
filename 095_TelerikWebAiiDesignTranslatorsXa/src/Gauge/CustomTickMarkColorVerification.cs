/*
 * Describes a check of a gauge custom tick mark's colour, read as a string property. Its
 * "customtickmark" tag base matches the locator of GaugeCustomTickMarkTranslator.
 * GetValueByProperty casts the located element to GaugeCustomTickMark and returns
 * SelectedTickColorValue, and GetQuickTasks offers one colour quick task.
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
	/// Serialized under this contract name, so renaming it stops earlier stored descriptors from
	/// matching this type.
	/// </summary>
	[Serializable]
	[DataContract(Name = "RadGaugeCustomTickMarkColorVerification")]
	public class CustomTickMarkColorVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
	{
		#region Constructors

		public CustomTickMarkColorVerification()
			:
			base(
			"customtickmark", typeof(RadControls.GaugeCustomTickMark)) { }

		/// <summary>
		/// Fixes the description as "Gauge custom tick mark color"; only the element, the expected
		/// value and the property name come from the caller.
		/// </summary>
		public CustomTickMarkColorVerification(FrameworkElement element, object value, string propertyName)
			:
			base(
			"customtickmark", element, value, typeof(RadControls.GaugeCustomTickMark), propertyName, 
			"Gauge custom tick mark color") { }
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
				case "SelectedTickColorValue":
					return control.SelectedTickColorValue;
				// Any name other than "SelectedTickColorValue" lands here and throws, with the
				// rejected name in the message.
				default:
					throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
			}
		}
		#endregion

		#region IQuickTasks Members

		public IQuickTask[] GetQuickTasks()
		{
			return new IQuickTask[]{
				new CustomTickMarkColorQuickTask()};
		}

		#endregion
	}
}
