/*
 * Lets a recorded test step check a ribbon button's CurrentSize through a string comparison. Both
 * constructors hand the base class the XAML tag "radribbonbutton" and the IRadRIbbonViewButton
 * interface, so this check is tied to that control. The two initialize overrides give the sentence
 * template its readable phrase and link that phrase to the property name. GetValueByProperty then
 * reads the value from the element being checked.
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
	[DataContract(Name = "RadRibbonButtonCurrentSizePropertyVerification")]
	[Sentence("CurrentSize", "{PropertyDescription}{Comparison}{Value}")]
	public class RibbonButtonCurrentSizeProperty : RadControlStringPropertyVerificationDescriptor
	{
		#region Constructors and Initializations

		public RibbonButtonCurrentSizeProperty() : base("radribbonbutton", typeof(IRadRIbbonViewButton))
		{ }

		/// <summary>
		/// Used when a verification is built from a live element: it also passes the element, the
		/// expected value, the property name and the readable description.
		/// </summary>
		public RibbonButtonCurrentSizeProperty(FrameworkElement element, object value, string propertyName, string propertyDescription)
			: base("radribbonbutton", element, value, typeof(IRadRIbbonViewButton), propertyName, propertyDescription)
		{ }

		#endregion Constructors and Initializations

		#region Methods

		protected override void InitializeDescriptionPropertyReference()
		{
			// Keep the value here equal to the case label in GetValueByProperty, because that is
			// the only property name the method handles.
			this.DescriptionPropertyReference["current size"] = "CurrentSize";
		}

		protected override void InitializeDefaultSentenceLoadParameters()
		{
			this.DefaultSentenceLoadParameters["PropertyDescription"] = "current size";
		}

		protected override object GetValueByProperty(string name)
		{
			// The element is cast on every call and not cached.
			IRadRIbbonViewButton ribbonButton = ControlElement.CastAs<IRadRIbbonViewButton>();
			switch (name)
			{
				case "CurrentSize":
					return ribbonButton.CurrentSize;
			}

			// An unknown property name ends here, and the message includes the name that was asked
			// for.
			throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
		}

		#endregion Methods
	}
}
