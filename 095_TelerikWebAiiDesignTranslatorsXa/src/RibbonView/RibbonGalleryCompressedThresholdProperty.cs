/*
 * Lets a recorded test step check a ribbon gallery's CompressedThreshold through the string
 * verification base. The tag "radribbongallery" and the IRadRibbonViewGallery interface are fixed
 * in both constructors. The phrase "compressed threshold" is the sentence's property description
 * and maps to "CompressedThreshold". GetValueByProperty returns that property from the cast
 * element, and any other name fails.
 */
using System;
using System.Runtime.Serialization;

using ArtOfTest.Common.Design.Extensibility;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;

using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.RibbonView
{
	[Serializable]
	[DataContract(Name = "RadRibbonGalleryCompressedThresholdPropertyVerification")]
	[Sentence("CompressedThreshold", "{PropertyDescription}{Comparison}{Value}")]
	public class RibbonGalleryCompressedThresholdProperty : RadControlStringPropertyVerificationDescriptor
	{
		#region Constructors and Initializations

		public RibbonGalleryCompressedThresholdProperty() : base("radribbongallery", typeof(IRadRibbonViewGallery))
		{ }

		/// <summary>
		/// Besides the tag and type, this also passes the element, the expected value, the property
		/// name and the description.
		/// </summary>
		public RibbonGalleryCompressedThresholdProperty(FrameworkElement element, object value, string propertyName, string propertyDescription)
			: base("radribbongallery", element, value, typeof(IRadRibbonViewGallery), propertyName, propertyDescription)
		{ }

		#endregion Constructors and Initializations

		#region Methods

		protected override void InitializeDescriptionPropertyReference()
		{
			// This key is the same text used for PropertyDescription below, and the value is the
			// case label in GetValueByProperty. Keep all three in step.
			this.DescriptionPropertyReference["compressed threshold"] = "CompressedThreshold";
		}

		protected override void InitializeDefaultSentenceLoadParameters()
		{
			this.DefaultSentenceLoadParameters["PropertyDescription"] = "compressed threshold";
		}

		protected override object GetValueByProperty(string name)
		{
			IRadRibbonViewGallery ribbongallery = ControlElement.CastAs<IRadRibbonViewGallery>();
			switch (name)
			{
				case "CompressedThreshold":
					return ribbongallery.CompressedThreshold;
			}

			// Reached for any name other than "CompressedThreshold".
			throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
		}

		#endregion Methods
	}
}
