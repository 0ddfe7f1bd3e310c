/*
 * Verifies string properties of a ribbon button, either Text1 or Text2. A description word chosen
 * in the sentence is mapped to a property name through DescriptionPropertyReference.
 * GetValueByProperty then reads that property from the resolved button, and the base compares the
 * result with the expected value. GetQuickTasks offers one quick task for each text property, and
 * the default sentence starts on text 1.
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
	[DataContract(Name = "RadRibbonButtonStringPropertyVerification")]
	[Sentence("RibbonButton Text", "{PropertyDescription}{Comparison}{Value}")]
	public class RibbonButtonStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
	{
		/// <summary>
		/// Used when no element is known yet; only the tag and the control type are fixed.
		/// </summary>
		public RibbonButtonStringPropertyVerification()
			: base("radribbonbutton", typeof(RadRibbonButton))
        { }
		/// <summary>
		/// Passes the element, the expected value, the property name and its description to the
		/// base, along with the radribbonbutton tag.
		/// </summary>
		public RibbonButtonStringPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("radribbonbutton",
                   element, value, typeof(RadRibbonButton),
                   propertyName, propertyDescription)
        { }

		#region IQuickTasks Members

		public IQuickTask[] GetQuickTasks()
		{
            // The array has exactly two slots, in the same order as the mappings below: Text1
            // first, then Text2.
            IQuickTask[] quickTasks = new IQuickTask[2];

            quickTasks[0] = new RibbonButtonText1QuickTask() ;
            quickTasks[1] = new RibbonButtonText2QuickTask() ;

            return quickTasks;
		}

		#endregion

		protected override void InitializeDescriptionPropertyReference()
		{
            // The keys are the words shown in the sentence and the values are the names
            // GetValueByProperty switches on. For example, text 2 maps to Text2, which reads
            // element.Text2.
            DescriptionPropertyReference["text 1"] = "Text1";
            DescriptionPropertyReference["text 2"] = "Text2";
		}

		protected override void InitializeDefaultSentenceLoadParameters()
		{
			// With no explicit choice, the sentence refers to text 1 and therefore to Text1.
			DefaultSentenceLoadParameters["PropertyDescription"] = "text 1";
		}

		protected override object GetValueByProperty(string name)
		{
			// The cast happens before the switch, so it runs even for a name that later throws.
			IRadRibbonButton element = ControlElement.CastAs<IRadRibbonButton>();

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

			// Any name other than Text1 or Text2 ends up here, and the name is included in the
			// exception message.
			throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
		}
	}
}
