/*
 * Verifies the string parts of a ribbon window title: Text, Title, Divider and ApplicationName.
 * Each word shown in the sentence is mapped to one of these property names. GetValueByProperty
 * reads the matching property from the resolved window title so the base can compare it with the
 * expected value. Four quick tasks are offered, one per property, and the default sentence checks
 * text.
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
	[DataContract(Name = "RadRibbonBarWindowTitleStringPropertyVerification")]
	[Sentence("WindowTitle Text", "{PropertyDescription}{Comparison}{Value}")]
	public class WindowTitleStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks 
	{
		/// <summary>
		/// Fixes only the windowtitle tag and the window title interface type.
		/// </summary>
		public WindowTitleStringPropertyVerification()
			:base("windowtitle", typeof(IWindowTitle))
        { }
		/// <summary>
		/// Passes the element, the expected value, the property name and its description to the
		/// base, together with the windowtitle tag.
		/// </summary>
		public WindowTitleStringPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("windowtitle",
                   element, value, typeof(IWindowTitle),
                   propertyName, propertyDescription)
        { }

		#region IQuickTasks Members

		public IQuickTask[] GetQuickTasks()
		{
			// Four slots: text, title, divider and application name, in the same order as the
			// mappings below.
			IQuickTask[] quickTasks = new IQuickTask[4];

			quickTasks[0] = new WindowTitleTextQuickTask();
			quickTasks[1] = new WindowTitleTitlePropertyQuickTask();
			quickTasks[2] = new WindowTitleDividerPropertyQuickTask();
			quickTasks[3] = new WindowTitleApplicationNamePropertyQuickTask();

			return quickTasks;
		}

		#endregion

		protected override void InitializeDescriptionPropertyReference()
		{
			// Each key is the word shown in the sentence and each value is the case label in
			// GetValueByProperty. For example, application name maps to ApplicationName, which
			// reads element.ApplicationName.
			DescriptionPropertyReference["text"] = "Text";
			DescriptionPropertyReference["title"] = "Title";
			DescriptionPropertyReference["divider"] = "Divider";
			DescriptionPropertyReference["application name"] = "ApplicationName";
		}

		protected override void InitializeDefaultSentenceLoadParameters()
		{
			// With no explicit choice, the sentence verifies the Text property.
			DefaultSentenceLoadParameters["PropertyDescription"] = "text";
		}

		protected override object GetValueByProperty(string name)
		{
			// Cast once, before the switch, so it runs whichever property is requested.
			IWindowTitle element = ControlElement.CastAs<IWindowTitle>();

			// Determine the property and verification
			switch(name)
			{
				case "Text":
					{
						return element.Text;
					}
				case "Title":
					{ 
						return element.Title; 
					}
				case "Divider":
					{
						return element.Divider; 
					}
				case "ApplicationName":
					{
						return element.ApplicationName; 
					}
			}

			// Any name outside the four mapped ones ends here, and the message includes that name.
			throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
		}
	}     
}
