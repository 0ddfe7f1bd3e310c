/*
 * Describes a check of a gauge label's colour, read as a string. Its "ticklabel" tag base matches
 * the locator of GaugeLabelTranslator. GetValueByProperty casts the located element to GaugeLabel
 * and returns SelectedLabelColorValue, and GetQuickTasks offers the matching colour quick task.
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
	/// Serialized under this contract name, so renaming it stops previously stored descriptors from
	/// matching.
	/// </summary>
	[Serializable]
	[DataContract(Name = "RadGaugeLabelColorVerification")]
	public class LabelColorVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
	{
		#region Constructors

		public LabelColorVerification()
			:
			base(
			"ticklabel", typeof(RadControls.GaugeLabel)) { }

		/// <summary>
		/// The description is fixed as "Gauge label color"; callers give only the element, the
		/// expected value and the property name.
		/// </summary>
		public LabelColorVerification(FrameworkElement element, object value, string propertyName)
			:
			base(
			"ticklabel", element, value, typeof(RadControls.GaugeLabel), propertyName, 
			"Gauge label color") { }
		#endregion

		#region Property Handling Overrides

		/// <summary>
		/// Use this method to get current property values for the verifiable element.
		/// </summary>
		/// <param name="name">Property name to return value for.</param>
		protected override object GetValueByProperty(string name)
		{
			RadControls.GaugeLabel control	= ControlElement.CastAs<RadControls.GaugeLabel>();

			// Now perform property based verification
			switch (name)
			{
				case "SelectedLabelColorValue":
					return control.SelectedLabelColorValue;
				// Any other name, including one that differs only in case, throws
				// InvalidOperationException with that name in the message.
				default:
					throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
			}
		}
		#endregion

		#region IQuickTasks Members

		public IQuickTask[] GetQuickTasks()
		{
			return new IQuickTask[]{
				new LabelColorQuickTask()};
		}

		#endregion
	}
}
