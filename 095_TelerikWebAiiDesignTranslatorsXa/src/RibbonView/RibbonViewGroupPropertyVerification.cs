/*
 * Lets a recorded test step check a ribbon group's Variant through a string comparison. The
 * constructors fix the "radribbongroup" tag and the IRadRibbonViewGroup interface. The phrase
 * "variant" fills the sentence's property description and maps to "Variant". GetValueByProperty
 * reads that property from the cast group element.
 */
using System;
using System.Runtime.Serialization;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;

using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.RibbonView
{
	[Serializable]
	[DataContract(Name = "RadRibbonGroupVariantPropertyVerification")]
	[ArtOfTest.Common.Design.Extensibility.Sentence("Variant", "{PropertyDescription}{Comparison}{Value}")]
	public class RibbonViewGroupPropertyVerification : RadControlStringPropertyVerificationDescriptor
	{
		#region Constructors and Initializations

		public RibbonViewGroupPropertyVerification() : base("radribbongroup", typeof(IRadRibbonViewGroup))
		{ }

		public RibbonViewGroupPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
			: base("radribbongroup", element, value, typeof(IRadRibbonViewGroup), propertyName, propertyDescription)
		{ }
		#endregion Constructors and Initializations

		#region Methods

		protected override void InitializeDescriptionPropertyReference()
		{
			// Must match the case label in GetValueByProperty.
			this.DescriptionPropertyReference["variant"] = "Variant";
		}

		protected override void InitializeDefaultSentenceLoadParameters()
		{
			this.DefaultSentenceLoadParameters["PropertyDescription"] = "variant";
		}

		protected override object GetValueByProperty(string name)
		{
			IRadRibbonViewGroup group = ControlElement.CastAs<IRadRibbonViewGroup>();
			switch (name)
			{
				case "Variant":
					return group.Variant;
			}

			// Reached for any name other than "Variant".
			throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
		}

		#endregion Methods
	}
}
