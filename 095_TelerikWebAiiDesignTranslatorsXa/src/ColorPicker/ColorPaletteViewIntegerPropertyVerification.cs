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
	/// Checks integer properties of a color palette view. The persisted DataContract name must stay
	/// fixed.
	/// </summary>
	[Serializable]
	[DataContract(Name = "RadColorPaletteViewIntegerPropertyVerification")]
	[Sentence("PaletteView Count", "{PropertyDescription}{Comparison}{Value}")]
	public class ColorPaletteViewIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ColorPaletteViewIntegerPropertyVerification"/> class.
		/// </summary>
		public ColorPaletteViewIntegerPropertyVerification()
            : base("radcolorpaletteview", typeof(IRadColorPaletteView))
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ColorPaletteViewIntegerPropertyVerification"/> class.
		/// </summary>
		/// <param name="element">The executing <see cref="FrameworkElement"/> instance.</param>
		/// <param name="value">The value.</param>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="propertyDescription">The property description.</param>
		public ColorPaletteViewIntegerPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("radcolorpaletteview", element, value, typeof(IRadColorPaletteView), propertyName, propertyDescription)
		{
		}

		#region IQuickTasks Members

		/// <summary>
		/// Gets an array of <see cref="IQuickTask"/> implementations to be shown in the Quick Tasks Area.
		/// </summary>
		public IQuickTask[] GetQuickTasks()
		{
			// There is one shortcut for each registered description, in the same order.
			return new IQuickTask[] { new PaletteViewColorCountQuickTask(), new PaletteViewColumnCountQuickTask() };
		}

		#endregion

		/// <summary>
		/// Two descriptions are registered here. Each path needs its own case in
		/// GetValueByProperty.
		/// </summary>
		protected override void InitializeDescriptionPropertyReference()
		{
			DescriptionPropertyReference["item count"] = "ItemElements.Count";
			DescriptionPropertyReference["column count"] = "ColumnCount";
		}

		/// <summary>
		/// The default is the item count.
		/// </summary>
		protected override void InitializeDefaultSentenceLoadParameters()
		{
			DefaultSentenceLoadParameters["PropertyDescription"] = "item count";
		}

		/// <summary>
		/// Returns boxed integers for the base integer comparison.
		/// </summary>
		protected override object GetValueByProperty(string name)
		{
			IRadColorPaletteView control = ControlElement.CastAs<IRadColorPaletteView>();
			switch (name)
			{
				case "ItemElements.Count":
					// An empty palette yields 0.
					return control.ItemElements.Count;
				case "ColumnCount":
					// This is the column count as the control reports it. It is not derived from
					// the items.
					return control.ColumnCount;
			}

			// Thrown for any path without a case above.
			throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
		}
	}
}
