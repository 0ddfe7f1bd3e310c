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
	/// Checks visibility properties of a color selector. The visibility base class does the
	/// comparison, so there is no Sentence attribute here.
	/// </summary>
	[Serializable]
	[DataContract(Name = "RadColorSelectorVisibilityPropertyVerification")]
	public class ColorSelectorVisibilityPropertyVerification : RadControlVisibilityPropertyVerificationDescriptor, IQuickTasks
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ColorSelectorVisibilityPropertyVerification"/> class.
		/// </summary>
		public ColorSelectorVisibilityPropertyVerification()
            : base("radcolorselector", typeof(IRadColorSelector))
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ColorSelectorVisibilityPropertyVerification"/> class.
		/// </summary>
		/// <param name="element">The executing <see cref="FrameworkElement"/> instance.</param>
		/// <param name="value">The value.</param>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="propertyDescription">The property description.</param>
		public ColorSelectorVisibilityPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("radcolorselector", element, value, typeof(IRadColorSelector), propertyName, propertyDescription)
		{
		}

		/// <summary>
		/// Three visibility paths are handled. The stored PropertyName must match one of them
		/// exactly.
		/// </summary>
		protected override object GetValueByProperty(string name)
		{
			// The element is viewed as a color selector, matching the base type.
			IRadColorSelector selector = ControlElement.CastAs<IRadColorSelector>();
			switch (name)
			{
				case "NoColorVisibility":
					// The visibility value is returned unchanged for the base comparison.
					return selector.NoColorVisibility;
				case "HeaderPaletteVisibility":
					return selector.HeaderPaletteVisibility;
				case "StandardPaletteVisibility":
					return selector.StandardPaletteVisibility;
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
			// There is one shortcut for each handled visibility property.
			return new IQuickTask[] 
            { 
                new SelectorNoColorVisibilityQuickTask(), 
                new SelectorHeaderPaletteVisibilityQuickTask(),
                new SelectorStandardPaletteVisibilityQuickTask() 
            };
		}

		#endregion
	}
}
