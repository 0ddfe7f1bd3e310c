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
	/// Checks integer properties of a calendar. The DataContract name is what saved tests store, so
	/// renaming it stops earlier recordings from loading.
	/// </summary>
	[Serializable]
	[Sentence("Count Verification", "{PropertyDescription}{Comparison}{Value}")]
	[DataContract(Name = "RadCalendarIntegerPropertyVerification")]
	public class CalendarIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CalendarIntegerPropertyVerification"/> class.
		/// </summary>
		public CalendarIntegerPropertyVerification()
			: base("radcalendar", typeof(IRadCalendar))
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CalendarIntegerPropertyVerification"/> class.
		/// </summary>
		/// <param name="element">The executing <see cref="FrameworkElement"/> instance.</param>
		/// <param name="value">The value.</param>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="propertyDescription">The property description.</param>
		public CalendarIntegerPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
			: base("radcalendar", element, value, typeof(IRadCalendar), propertyName, propertyDescription)
		{
		}

		#region IQuickTasks Members
		/// <summary>
		/// Gets an array of <see cref="IQuickTask"/> implementations to be shown in the Quick Tasks Area.
		/// </summary>
		public IQuickTask[] GetQuickTasks()
		{
			// The tasks appear in this order in the Quick Tasks Area.
			return new IQuickTask[] { new CalendarSelectedDateCountQuickTask(), new CalendarViewCountQuickTask() };
		}

		#endregion
		/// <summary>
		/// Maps the wording shown in the sentence to the property path that GetValueByProperty
		/// handles. Every value here needs a matching case there, or verification throws.
		/// </summary>
		protected override void InitializeDescriptionPropertyReference()
		{
			// The key is the user-facing text and the value is the property path. Changing either
			// one can break sentences that were already saved.
			DescriptionPropertyReference["selected date count"] = "SelectedDates.Count";
            DescriptionPropertyReference["calendar view count"] = "CalendarViewElements.Count";
		}

		/// <summary>
		/// This is the description shown when the sentence is first loaded. It must be one of the
		/// keys registered above.
		/// </summary>
		protected override void InitializeDefaultSentenceLoadParameters()
		{
			DefaultSentenceLoadParameters["PropertyDescription"] = "selected date count";
		}

		/// <summary>
		/// The name arrives as a property path from DescriptionPropertyReference, and matching is
		/// exact and case-sensitive.
		/// </summary>
		protected override object GetValueByProperty(string name)
		{
			// This assumes the element under test can be viewed as a calendar. The base
			// constructor was given IRadCalendar for that reason.
			IRadCalendar calendar = ControlElement.CastAs<IRadCalendar>();
			switch (name)
			{
				case "SelectedDates.Count":
					// A calendar with nothing selected yields 0 rather than failing.
					return calendar.SelectedDates.Count;
                case "CalendarViewElements.Count":
                    return calendar.CalendarViewElements.Count;
			}

			// Any name without a case ends up here, so a mapping added above without a case fails
			// at run time.
			throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
		}
	}
}
