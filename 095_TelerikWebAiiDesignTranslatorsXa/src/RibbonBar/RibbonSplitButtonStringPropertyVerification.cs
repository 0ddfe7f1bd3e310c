/*
 * Verifies the Text1 and Text2 string properties of a ribbon split button. Sentence words are
 * mapped to property names through DescriptionPropertyReference, and GetValueByProperty reads the
 * named property from the resolved split button for the base comparison. Two quick tasks are
 * offered, one per text property, and the default sentence points at text 1.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.RibbonBar
{
	using System;
	using System.Runtime.Serialization;

	using ArtOfTest.WebAii.Silverlight;
	using ArtOfTest.Common.Design.Extensibility;
	using ArtOfTest.Common.Design.Extensibility.Descriptors;

	using Telerik.WebAii.Controls.Xaml;
	using Telerik.WebAii.Design.Translators.Xaml.Common;

	[Serializable]
	[Sentence("RibbonSplitButton Text", "{PropertyDescription}{Comparison}{Value}")]
	[DataContract(Name = "RadRibbonSplitButtonStringPropertyVerification")]
	public class RibbonSplitButtonStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
	{
		/// <summary>
		/// Fixes only the radribbonsplitbutton tag and the split button interface type, and leaves
		/// the other values to be set later.
		/// </summary>
		public RibbonSplitButtonStringPropertyVerification()
			: base("radribbonsplitbutton", typeof(IRadRibbonSplitButton))
        { }
		/// <summary>
		/// Passes the element, the expected value, the property name and its description to the
		/// base, together with the tag.
		/// </summary>
		public RibbonSplitButtonStringPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("radribbonsplitbutton",
                   element, value, typeof(IRadRibbonSplitButton),
                   propertyName, propertyDescription)
        { }

		#region IQuickTasks Members

		public IQuickTask[] GetQuickTasks()
		{
			// Two slots, in the order Text1 then Text2, which matches the description mappings.
			IQuickTask[] quickTasks = new IQuickTask[2];

			quickTasks[0] = new RibbonSplitButtonText1QuickTask();
			quickTasks[1] = new RibbonSplitButtonText2QuickTask();
			return quickTasks;
		}

		#endregion


		protected override void InitializeDescriptionPropertyReference()
		{
			// For example, choosing text 2 in the sentence yields the name Text2, so the value
			// comes from element.Text2.
			DescriptionPropertyReference["text 1"] = "Text1";
			DescriptionPropertyReference["text 2"] = "Text2";
		}

		protected override void InitializeDefaultSentenceLoadParameters()
		{
			// Makes Text1 the property that is checked when the sentence has not been edited.
			DefaultSentenceLoadParameters["PropertyDescription"] = "text 1";
		}

        protected override object GetValueByProperty(string name)
        {
            
			// The cast runs before the switch, so it also happens for names that end in the
			// exception.
			IRadRibbonSplitButton element = ControlElement.CastAs<IRadRibbonSplitButton>();

			// Determine the property and verification
			switch (name)
			{
				case "Text1":
					{
						return element.Text1; 
					}
				case "Text2":
					{
						return element.Text2;
					}
			}

			// Reached for any name except Text1 and Text2, and the message carries the name that
			// was requested.
			throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
		}
	}
}
