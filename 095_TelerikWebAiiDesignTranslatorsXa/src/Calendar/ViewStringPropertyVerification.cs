using System;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Calendar
{
	/// <summary>
	/// Checks text properties of a calendar view. The DataContract name is stored with recorded
	/// tests.
	/// </summary>
	[Serializable]
	[DataContract(Name = "CalendarViewStringPropertyVerification")]
	[Sentence("Text Verification", "{PropertyDescription}{Comparison}{Value}")]
	public class ViewStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ViewStringPropertyVerification"/> class.
		/// </summary>
        public ViewStringPropertyVerification(): base("calendarview", typeof(ICalendarView))
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ViewStringPropertyVerification"/> class.
		/// </summary>
		/// <param name="element">The executing <see cref="FrameworkElement"/> instance.</param>
		/// <param name="value">The value.</param>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="propertyDescription">The property description.</param>
        public ViewStringPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("calendarview", element, value, typeof(ICalendarView), propertyName, propertyDescription)
		{
		}

		#region IQuickTasks Members

		/// <summary>
		/// Gets an array of <see cref="IQuickTask"/> implementations to be shown in the Quick Tasks Area.
		/// </summary>
		public IQuickTask[] GetQuickTasks()
		{
			// A single title shortcut.
			return new IQuickTask[] { new ViewTitleQuickTask()};
		}

		#endregion

		/// <summary>
		/// Only the title is exposed. Keep the keys in step with the cases below.
		/// </summary>
		protected override void InitializeDescriptionPropertyReference()
		{
			DescriptionPropertyReference["title"] = "Title";
		}

		/// <summary>
		/// The default must be a registered key.
		/// </summary>
		protected override void InitializeDefaultSentenceLoadParameters()
		{
			DefaultSentenceLoadParameters["PropertyDescription"] = "title";
		}

		/// <summary>
		/// Reads text from the live calendar view for the string comparison in the base class.
		/// </summary>
		protected override object GetValueByProperty(string name)
		{
			ICalendarView view = ControlElement.CastAs<ICalendarView>();
			switch (name)
			{
				case "Title":
					// A null or empty title is passed on unchanged.
					return view.Title;
			}

			// Thrown for any path without a case above.
			throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
		}
	}
}
