/*
 * Lets a recorded test step check a ribbon drop-down button's CurrentSize through a string
 * comparison. The constructors tie the check to the "radribbondropdownbutton" tag and the
 * IRadRibbonViewDropDownButton interface. The phrase "current size" fills {PropertyDescription} in
 * the Sentence template and also maps to the property name "CurrentSize". That name is the one
 * GetValueByProperty resolves against the cast element.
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
	[DataContract(Name = "RadRibbonDropDownButtonCurrentSizePropertyVerification")]
	[Sentence("CurrentSize", "{PropertyDescription}{Comparison}{Value}")]
	public class RibbonDropDownButtonCurrentSizeProperty : RadControlStringPropertyVerificationDescriptor
	{
		#region Constructors and Initializations

		public RibbonDropDownButtonCurrentSizeProperty() : base("radribbondropdownbutton", typeof(IRadRibbonViewDropDownButton))
		{ }

		public RibbonDropDownButtonCurrentSizeProperty(FrameworkElement element, object value, string propertyName, string propertyDescription)
			: base("radribbondropdownbutton", element, value, typeof(IRadRibbonViewDropDownButton), propertyName, propertyDescription)
		{ }

		#endregion Constructors and Initializations

		#region Methods

		protected override void InitializeDescriptionPropertyReference()
		{
			// Must match the case label below, or the lookup reaches the exception.
			this.DescriptionPropertyReference["current size"] = "CurrentSize";
		}

		protected override void InitializeDefaultSentenceLoadParameters()
		{
			this.DefaultSentenceLoadParameters["PropertyDescription"] = "current size";
		}

		protected override object GetValueByProperty(string name)
		{
			// Cast again on each call, so the value comes from the element as it is at that
			// moment.
			IRadRibbonViewDropDownButton button = ControlElement.CastAs<IRadRibbonViewDropDownButton>();
			switch (name)
			{
				case "CurrentSize":
					return button.CurrentSize;
			}

			// Names other than "CurrentSize" fail here, and the message includes the name.
			throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
		}

		#endregion Methods
	}
}
