using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Calendar
{
	/// <summary>
	/// Checks a calendar view's display mode. It compares enum values for equality instead of using
	/// string or integer comparisons, so it carries no Sentence attribute and overrides Verify.
	/// </summary>
	[Serializable]
	[DataContract(Name = "CalendarViewDisplayModePropertyVerification ")]
	public class ViewDisplayModePropertyVerification : RadControlPropertyVerificationDescriptor, IQuickTasks 
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ViewDisplayModePropertyVerification"/> class.
		/// </summary>
		public ViewDisplayModePropertyVerification() : base("calendarview", typeof(ICalendarView))
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ViewDisplayModePropertyVerification"/> class.
		/// </summary>
		/// <param name="element">The executing <see cref="FrameworkElement"/> instance.</param>
		/// <param name="value">The value.</param>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="propertyDescription">The property description.</param>
		public ViewDisplayModePropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
			: base("calendarview", element, value, typeof(ICalendarView), propertyName, propertyDescription, ObjectEqualityComparer.Instance, ObjectEqualityComparer.Equal)
		{
		}
		
		/// <summary>
		/// Represents the expected CalendarDisplayMode used with this verification.
		/// </summary>
		[Category("Verification")]
		[DataMember(Name = "Value")]
		[DataDriven]
		[Description("Represents the expected CalendarDisplayMode value.")]
		public CalendarDisplayMode Value
		{
			// ExpectedValue is stored as object. The cast throws if something other than a
			// CalendarDisplayMode was stored there.
			get { return (CalendarDisplayMode)ExpectedValue; }
			set
			{
				// The value is stored in the base so that the shared serialization and data-driven
				// handling see it. The change notification refreshes the designer.
				ExpectedValue = value;
				OnPropertyChanged("Value");
			}
		}

		#region IQuickTasks Members

		/// <summary>
		/// Gets an array of <see cref="IQuickTask"/> implementations to be shown in the Quick Tasks Area.
		/// </summary>
		public IQuickTask[] GetQuickTasks()
		{
			return new IQuickTask[] { new ViewDisplayModeQuickTask() };
		}

		#endregion

		/// <summary>
		/// Only DisplayMode is read. The stored PropertyName has to be exactly "DisplayMode".
		/// </summary>
		protected override object GetValueByProperty(string name)
		{
			// The element is viewed as a calendar view, matching the type given to the base
			// constructor.
			ICalendarView calendarView = ControlElement.CastAs<ICalendarView>();
			switch (name)
			{
				case "DisplayMode":
					return calendarView.DisplayMode;
			}

			throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
		}

		/// <summary>
		/// The comparison is done here because the base comparison does not work on the enum type.
		/// The data store holds the live value captured under PropertyName.
		/// </summary>
		public override VerificationResult Verify(DescriptorValueStore dataStore)
		{
			CalendarDisplayMode expectedValue = this.BindData<CalendarDisplayMode>("Value");
			CalendarDisplayMode actualValue = dataStore.GetValue<CalendarDisplayMode>(PropertyName);

			// Both values go into the message, for example "Expected: 'Month', Actual: 'Year'.",
			// so a failure shows what differed.
			string reason = string.Format(this.FailureMessage + "\r\nExpected: '{0}', Actual: '{1}'.", expectedValue, actualValue);
			// object.Equals boxes both enums and compares their underlying values, so two equal
			// modes always pass.
			return new VerificationResult(object.Equals(actualValue, expectedValue), reason);
		}
	}
}
