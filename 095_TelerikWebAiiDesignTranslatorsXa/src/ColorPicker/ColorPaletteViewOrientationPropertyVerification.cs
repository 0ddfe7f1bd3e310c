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
	/// Checks the palette view's orientation. Orientation has its own base type, so there is no
	/// Sentence attribute here.
	/// </summary>
	[Serializable]
	[DataContract(Name = "RadColorPaletteViewOrientationPropertyVerification")]
	public class ColorPaletteViewOrientationPropertyVerification : RadControlOrientationPropertyVerificationDescriptor, IQuickTasks
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ColorPaletteViewOrientationPropertyVerification"/> class.
		/// </summary>
		public ColorPaletteViewOrientationPropertyVerification()
            : base("radcolorpaletteview", typeof(IRadColorPaletteView))
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ColorPaletteViewOrientationPropertyVerification"/> class.
		/// </summary>
		/// <param name="element">The executing <see cref="FrameworkElement"/> instance.</param>
		/// <param name="value">The value.</param>
		/// <param name="propertyName">Name of the property.</param>
		public ColorPaletteViewOrientationPropertyVerification(FrameworkElement element, object value, string propertyName)
            : base("radcolorpaletteview", element, value, typeof(IRadColorPaletteView), propertyName, "orientation")
		{
		}

		/// <summary>
		/// Only "Orientation" is handled. The stored PropertyName must match it exactly.
		/// </summary>
		protected override object GetValueByProperty(string name)
		{
			IRadColorPaletteView control = ControlElement.CastAs<IRadColorPaletteView>();
			switch (name)
			{
				case "Orientation":
					// The enum is returned as is, and the comparison is left to the orientation
					// base class.
					return control.Orientation;
			}

			// Thrown for any other property name.
			throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
		}

		#region IQuickTasks Members

		/// <summary>
		/// Gets an array of <see cref="IQuickTask"/> implementations to be shown in the Quick Tasks Area.
		/// </summary>
		public IQuickTask[] GetQuickTasks()
		{
			// A single orientation shortcut.
			return new IQuickTask[] { new PaletteViewOrientationQuickTask() };
		}

		#endregion
	}
}
