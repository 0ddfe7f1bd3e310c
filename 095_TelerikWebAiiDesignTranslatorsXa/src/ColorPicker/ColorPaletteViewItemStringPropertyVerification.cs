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
	/// Checks text properties of a single palette item. The DataContract name is persisted.
	/// </summary>
	[Serializable]
	[DataContract(Name = "RadColorPaletteViewItemStringPropertyVerification")]
	[Sentence("PaletteViewItem Text", "{PropertyDescription}{Comparison}{Value}")]
	public class ColorPaletteViewItemStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ColorPaletteViewItemStringPropertyVerification"/> class.
		/// </summary>
		public ColorPaletteViewItemStringPropertyVerification()
			: base("radcolorpaletteviewitem", typeof(IRadColorPaletteViewItem))
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ColorPaletteViewItemStringPropertyVerification"/> class.
		/// </summary>
		/// <param name="element">The executing <see cref="FrameworkElement"/> instance.</param>
		/// <param name="value">The value.</param>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="propertyDescription">The property description.</param>
		public ColorPaletteViewItemStringPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
			: base("radcolorpaletteviewitem", element, value, typeof(IRadColorPaletteViewItem), propertyName, propertyDescription)
		{
		}

		#region IQuickTasks Members

		/// <summary>
		/// Gets an array of <see cref="IQuickTask"/> implementations to be shown in the Quick Tasks Area.
		/// </summary>
		public IQuickTask[] GetQuickTasks()
		{
			// A single shortcut for the item's color value.
			return new IQuickTask[] { new PaletteViewItemColorValueQuickTask() };
		}

		#endregion

		/// <summary>
		/// "color RGB value" maps to ColorValue. Keep it in step with the case below.
		/// </summary>
		protected override void InitializeDescriptionPropertyReference()
		{
			DescriptionPropertyReference["color RGB value"] = "ColorValue";
		}

		/// <summary>
		/// The default must be a registered key.
		/// </summary>
		protected override void InitializeDefaultSentenceLoadParameters()
		{
			DefaultSentenceLoadParameters["PropertyDescription"] = "color RGB value";
		}

		/// <summary>
		/// Reads from the individual palette item, not from the whole palette.
		/// </summary>
		protected override object GetValueByProperty(string name)
		{
			IRadColorPaletteViewItem item = ControlElement.CastAs<IRadColorPaletteViewItem>();
			switch (name)
			{
				case "ColorValue":
					// The comparison is textual, so the expected text must match the control's
					// format exactly.
					return item.ColorValue;
			}

			// Thrown for any path without a case above.
			throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
		}
	}
}
