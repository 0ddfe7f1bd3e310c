/*
 * Reads one of four text properties from a color selector element so the inherited
 * string-verification descriptor can check it against an expected value.
 * InitializeDescriptionPropertyReference maps each phrase a user picks for {PropertyDescription}
 * to a property name, and InitializeDefaultSentenceLoadParameters sets which phrase a new sentence
 * starts with. GetValueByProperty casts the executing element to IRadColorSelector and returns the
 * live value for the chosen property. GetQuickTasks supplies four ready-made verifications for the
 * Quick Tasks Area.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.ColorPicker
{
	[Serializable]
	[DataContract(Name = "RadColorSelectorStringPropertyVerification")]
	[Sentence("Selector Text", "{PropertyDescription}{Comparison}{Value}")]
	public class ColorSelectorStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ColorSelectorStringPropertyVerification"/> class.
		/// </summary>
		public ColorSelectorStringPropertyVerification()
            : base("radcolorselector", typeof(IRadColorSelector))
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ColorSelectorStringPropertyVerification"/> class.
		/// </summary>
		/// <param name="element">The executing <see cref="FrameworkElement"/> instance.</param>
		/// <param name="value">The value.</param>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="propertyDescription">The property description.</param>
		public ColorSelectorStringPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("radcolorselector", element, value, typeof(IRadColorSelector), propertyName, propertyDescription)
		{
		}

		#region IQuickTasks Members

		/// <summary>
		/// Gets an array of <see cref="IQuickTask"/> implementations to be shown in the Quick Tasks Area.
		/// </summary>
		public IQuickTask[] GetQuickTasks()
		{
			// A new array of new quick-task instances is built on each call.
			return new IQuickTask[] 
            {
                    new SelectorHeaderTextQuickTask(),
                    new SelectorHeaderColorValueQuickTask(),
                    new SelectorMainPaletteHeaderTextQuickTask(),
                    new SelectorStandardPaletteHeaderTextQuickTask() 
            };
		}

		#endregion

		/// <summary>
		/// Each key is the user-facing phrase and each value is a property name that
		/// GetValueByProperty must handle, so adding a phrase here needs a matching case below.
		/// </summary>
		protected override void InitializeDescriptionPropertyReference()
		{
			DescriptionPropertyReference["header text"] = "HeaderText";
			DescriptionPropertyReference["header RGB color value"] = "HeaderColorValue";
			DescriptionPropertyReference["main palette header text"] = "MainPaletteHeaderText";
			DescriptionPropertyReference["standard palette header text"] = "StandardPaletteHeaderText";
		}

		protected override void InitializeDefaultSentenceLoadParameters()
		{
			// Uses the "header text" key above, so a new sentence starts out checking HeaderText.
			DefaultSentenceLoadParameters["PropertyDescription"] = "header text";
		}

		protected override object GetValueByProperty(string name)
		{
			IRadColorSelector selector = ControlElement.CastAs<IRadColorSelector>();
			// The case is chosen by this.PropertyName, not by the name argument; for example,
			// PropertyName "HeaderText" returns HeaderText whatever name holds.
			switch (this.PropertyName)
			{
				case "HeaderText":
					return selector.HeaderText;
				case "HeaderColorValue":
					return selector.HeaderColorValue;
				case "MainPaletteHeaderText":
					return selector.MainPaletteHeaderText;
				case "StandardPaletteHeaderText":
					return selector.StandardPaletteHeaderText;
			}

			// Reached only when PropertyName matches none of the four cases; the message reports
			// the name argument.
			throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
		}
	}
}
