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
	/// Checks integer properties of a calendar view. The persisted DataContract name must stay
	/// stable.
	/// </summary>
	[Serializable]
	[DataContract(Name = "CalendarViewIntegerPropertyVerification")]
	[Sentence("View Integer Verification", "{PropertyDescription}{Comparison}{Value}")]
	public class ViewIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ViewIntegerPropertyVerification"/> class.
		/// </summary>
		public ViewIntegerPropertyVerification() : base("calendarview", typeof(ICalendarView))
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ViewIntegerPropertyVerification"/> class.
		/// </summary>
		/// <param name="element">The executing <see cref="FrameworkElement"/> instance.</param>
		/// <param name="value">The value.</param>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="propertyDescription">The property description.</param>
		public ViewIntegerPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
			: base("calendarview", element, value, typeof(ICalendarView), propertyName, propertyDescription)
		{
		}

		#region IQuickTasks Members

		/// <summary>
		/// Gets an array of <see cref="IQuickTask"/> implementations to be shown in the Quick Tasks Area.
		/// </summary>
		public IQuickTask[] GetQuickTasks()
		{
			// Offers only the index shortcut.
			return new IQuickTask[] { new ViewIndexQuickTask()};
		}

		#endregion
		/// <summary>
		/// "index" maps to Index. A new key needs a matching case in GetValueByProperty.
		/// </summary>
		protected override void InitializeDescriptionPropertyReference()
		{
			DescriptionPropertyReference["index"] = "Index";
		}

		/// <summary>
		/// The default must be one of the registered descriptions.
		/// </summary>
		protected override void InitializeDefaultSentenceLoadParameters()
		{
			DefaultSentenceLoadParameters["PropertyDescription"] = "index";
		}

		/// <summary>
		/// Returns the boxed integer for the integer comparison in the base class.
		/// </summary>
		protected override object GetValueByProperty(string name)
		{
            ICalendarView view = ControlElement.CastAs<ICalendarView>();
			switch (name)
			{
				case "Index":
					// This is the view's position as the control reports it. No range is enforced
					// here.
					return view.Index;
			}

			// Any path without a case fails verification with this message.
			throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
		}
	}
}
