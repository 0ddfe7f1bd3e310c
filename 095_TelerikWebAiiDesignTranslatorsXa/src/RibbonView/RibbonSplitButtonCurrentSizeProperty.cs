/*
 * Lets a recorded test step check a ribbon split button's CurrentSize through a string comparison.
 * The tag "radribbonsplitbutton" and the IRadRibbonViewSplitButton interface are fixed in both
 * constructors. "current size" fills the sentence's property description and maps to
 * "CurrentSize". GetValueByProperty reads that property from the cast element.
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
	[DataContract(Name = "RadRibbonSplitButtonCurrentSizePropertyVerification")]
	[ArtOfTest.Common.Design.Extensibility.Sentence("CurrentSize", "{PropertyDescription}{Comparison}{Value}")]
	public class RibbonSplitButtonCurrentSizeProperty : RadControlStringPropertyVerificationDescriptor
	{
		#region Constructors and Initializations

		public RibbonSplitButtonCurrentSizeProperty() : base("radribbonsplitbutton", typeof(IRadRibbonViewSplitButton))
		{ }

		public RibbonSplitButtonCurrentSizeProperty(FrameworkElement element, object value, string propertyName, string propertyDescription)
			: base("radribbonsplitbutton", element, value, typeof(IRadRibbonViewSplitButton), propertyName, propertyDescription)
		{ }

		#endregion Constructors and Initializations

		#region Methods

		protected override void InitializeDescriptionPropertyReference()
		{
			// Keep this equal to the case label below, which is the only name handled.
			this.DescriptionPropertyReference["current size"] = "CurrentSize";
		}

		protected override void InitializeDefaultSentenceLoadParameters()
		{
			this.DefaultSentenceLoadParameters["PropertyDescription"] = "current size";
		}

		protected override object GetValueByProperty(string name)
		{
			IRadRibbonViewSplitButton button = ControlElement.CastAs<IRadRibbonViewSplitButton>();
			switch (name)
			{
				case "CurrentSize":
					return button.CurrentSize;
			}

			// Any other property name throws here, and the message includes it.
			throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
		}

		#endregion Methods
	}
}
