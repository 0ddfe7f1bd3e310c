using System;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.ColorPicker
{
	/// <summary>
	/// Checks text properties of a color picker. The persisted DataContract name must not change.
	/// </summary>
	[Serializable]
	[DataContract(Name = "RadColorPickerStringPropertyVerification")]
	[Sentence("ColorPicker Text", "{PropertyDescription}{Comparison}{Value}")]
	public class ColorPickerStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ColorPickerStringPropertyVerification"/> class.
		/// </summary>
		public ColorPickerStringPropertyVerification()
            : base("radcolorpicker", typeof(IRadColorPicker))
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ColorPickerStringPropertyVerification"/> class.
		/// </summary>
		/// <param name="element">The executing <see cref="FrameworkElement"/> instance.</param>
		/// <param name="value">The value.</param>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="propertyDescription">The property description.</param>
		public ColorPickerStringPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("radcolorpicker", element, value, typeof(IRadColorPicker), propertyName, propertyDescription)
		{
		}

		#region IQuickTasks Members

		/// <summary>
		/// Gets an array of <see cref="IQuickTask"/> implementations to be shown in the Quick Tasks Area.
		/// </summary>
		public IQuickTask[] GetQuickTasks()
		{
			// A single shortcut for the selected color.
			return new IQuickTask[] { new SelectedColorQuickTask() };
		}

		#endregion

		/// <summary>
		/// The user sees "selected color RGB value", which reads SelectedColorValue. Both sides
		/// must match the case below.
		/// </summary>
		protected override void InitializeDescriptionPropertyReference()
		{
			DescriptionPropertyReference["selected color RGB value"] = "SelectedColorValue";
		}

		/// <summary>
		/// The default must be a registered key.
		/// </summary>
		protected override void InitializeDefaultSentenceLoadParameters()
		{
			DefaultSentenceLoadParameters["PropertyDescription"] = "selected color RGB value";
		}

		/// <summary>
		/// The color is compared as text, so the expected value has to be written in the same
		/// format the control reports.
		/// </summary>
		protected override object GetValueByProperty(string name)
		{
			IRadColorPicker picker = ControlElement.CastAs<IRadColorPicker>();
			switch (name)
			{
				case "SelectedColorValue":
					// This is whatever text SelectedColorValue returns. No normalisation happens
					// here.
					return picker.SelectedColorValue;
			}

			// Thrown for any path without a case above.
			throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
		}
	}
}
