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
	/// Checks text properties of a calendar. The DataContract name is persisted with saved tests
	/// and must not change.
	/// </summary>
	[Serializable]
	[DataContract(Name = "RadCalendarStringPropertyVerification")]
	[Sentence("Text Verification", "{PropertyDescription}{Comparison}{Value}")]
	public class CalendarStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CalendarStringPropertyVerification"/> class.
		/// </summary>
		public CalendarStringPropertyVerification() : base("radcalendar", typeof(IRadCalendar))
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CalendarStringPropertyVerification"/> class.
		/// </summary>
		/// <param name="element">The executing <see cref="FrameworkElement"/> instance.</param>
		/// <param name="value">The value.</param>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="propertyDescription">The property description.</param>
		public CalendarStringPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription) : base("radcalendar", element, value, typeof(IRadCalendar), propertyName, propertyDescription)
		{
		}

		#region IQuickTasks Members

		/// <summary>
		/// Gets an array of <see cref="IQuickTask"/> implementations to be shown in the Quick Tasks Area.
		/// </summary>
		public IQuickTask[] GetQuickTasks()
		{
			// Offers a single shortcut, the title check.
			return new IQuickTask[] { new CalendarTitleQuickTask()};
		}

		#endregion

		/// <summary>
		/// Only the title is exposed. Any key added here needs a case in GetValueByProperty.
		/// </summary>
		protected override void InitializeDescriptionPropertyReference()
		{
			DescriptionPropertyReference["title"] = "Title";
		}

		/// <summary>
		/// The default description must match a key registered in
		/// InitializeDescriptionPropertyReference.
		/// </summary>
		protected override void InitializeDefaultSentenceLoadParameters()
		{
			DefaultSentenceLoadParameters["PropertyDescription"] = "title";
		}

		/// <summary>
		/// Reads the live value named by the property path. The comparison against the expected
		/// value happens in the base class.
		/// </summary>
		protected override object GetValueByProperty(string name)
		{
			IRadCalendar control = ControlElement.CastAs<IRadCalendar>();
			switch (name)
			{
				case "Title":
			  		// The title comes straight from the control, so it may be null or empty, and
			  		// the comparison sees that as is.
			  		return control.Title;
			}

			// Reached for any property path without a case above.
			throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
		}
	}
}
