/*
 * Lets a recorded test step check a ribbon radio button's CurrentSize through a string comparison,
 * and offers no quick tasks. The constructors fix the "radribbonradiobutton" tag and the
 * IRadRibbonViewRadioButton interface. The readable phrase "current size" maps to "CurrentSize",
 * which is the only name GetValueByProperty resolves.
 */
using System;
using System.Runtime.Serialization;

using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;

using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.RibbonView
{
	[Serializable]
	[DataContract(Name = "RadRibbonRadioButtonCurrentSizePropertyVerification")]
	[ArtOfTest.Common.Design.Extensibility.Sentence("CurrentSize", "{PropertyDescription}{Comparison}{Value}")]
	public class RibbonRadioButtonCurrentSizeProperty : RadControlStringPropertyVerificationDescriptor, IQuickTasks
	{
		#region Constructors and Initializations

		public RibbonRadioButtonCurrentSizeProperty() : base("radribbonradiobutton", typeof(IRadRibbonViewRadioButton))
		{ }

		public RibbonRadioButtonCurrentSizeProperty(FrameworkElement element, object value, string propertyName, string propertyDescription)
			: base("radribbonradiobutton", element, value, typeof(IRadRibbonViewRadioButton), propertyName, propertyDescription)
		{ }
		#endregion Constructors and Initializations

		#region Methods

		/// <summary>
		/// Satisfies IQuickTasks by returning null, so this verification adds no quick tasks of its
		/// own.
		/// </summary>
		public IQuickTask[] GetQuickTasks()
		{
			return null;
		}

		protected override void InitializeDescriptionPropertyReference()
		{
			// The value must equal the case label in GetValueByProperty.
			this.DescriptionPropertyReference["current size"] = "CurrentSize";
		}

		protected override void InitializeDefaultSentenceLoadParameters()
		{
			this.DefaultSentenceLoadParameters["PropertyDescription"] = "current size";
		}

		protected override object GetValueByProperty(string name)
		{
			IRadRibbonViewRadioButton radioButton = ControlElement.CastAs<IRadRibbonViewRadioButton>();
			switch (name)
			{
				case "CurrentSize":
					return radioButton.CurrentSize;
			}

			// Reached for any property name other than "CurrentSize".
			throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
		}

		#endregion Methods
	}
}
