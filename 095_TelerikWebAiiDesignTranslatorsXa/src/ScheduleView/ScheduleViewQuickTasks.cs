/*
 * Provides quick tasks that capture a current value from a schedule view appointment or from the
 * schedule view itself and turn it into a verification step. Each Initialize casts the target to
 * FrameworkElement and reads one property through the appointment or schedule view interface. It
 * then passes the control tag, element and value to the base Initialize. Each GetTask builds a
 * verification descriptor from the base's ControlElement and Value, naming the property and its
 * description.
 */
using System;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.ScheduleView
{
	public class AppointmentElementIsSelectedQuickTask : RadControlIsOrIsNotQuickTask
	{
		#region Properties

		protected override string DescriptionStart
		{
			get { return "item"; }
		}

		protected override string PropertyDescription
		{
			get { return "selected"; }
		}

		#endregion

		#region Methods

		public override AutomationDescriptor GetTask()
		{
			// The property name 'IsSelected' goes with the 'item' and 'selected' description parts
			// from the properties above.
			return new AppointmentElementIsOrIsNotVerification(ControlElement, Value, "IsSelected", DescriptionStart, PropertyDescription);
		}

		public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
		{
			// The direct cast throws InvalidCastException when the target is not a
			// FrameworkElement. Apart from exceptions, the method always returns true.
			FrameworkElement element = (FrameworkElement)currentElement;

			bool value = element.CastAs<IAppointmentElement>().IsSelected;

			Initialize("appointmentitem", element, value);
			return true;
		}

		#endregion
	}

	public class AppointmentElementSubjectQuickTask : RadControlPropertyQuickTask
	{
		#region Properties

		protected override string PropertyDescription
		{
			get { return "subject"; }
		}

		#endregion

		#region Methods

		public override AutomationDescriptor GetTask()
		{
			// 'Subject' and 'subject' line up with the single entry in
			// AppointmentElementStringPropertyVerification's description map.
			return new AppointmentElementStringPropertyVerification(ControlElement, Value, "Subject", PropertyDescription);
		}

		public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
		{
			FrameworkElement element = (FrameworkElement)currentElement;

			string value = element.CastAs<IAppointmentElement>().Subject;

			// 'appointmentitem' is the same tag AppointmentElementStringPropertyVerification
			// passes to its base constructor.
			Initialize("appointmentitem", element, value);
			return true;
		}

		#endregion
	}

	public class ScheduleViewDateHeaderTextQuickTask : RadControlPropertyQuickTask
	{
		#region Properties

		protected override string PropertyDescription
		{
			get { return "date header text"; }
		}

		#endregion

		#region Methods

		public override AutomationDescriptor GetTask()
		{
			return new ScheduleViewStringPropertyVerification(ControlElement, Value, "DateHeaderText", PropertyDescription);
		}

		public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
		{
			FrameworkElement element = (FrameworkElement)currentElement;

			string value = element.CastAs<IRadScheduleView>().DateHeaderText;

			// 'radscheduleview' matches the tag ScheduleViewStringPropertyVerification passes to
			// its base constructor.
			Initialize("radscheduleview", element, value);
			return true;
		}

		#endregion
	}
 
	public class ScheduleViewActiveViewDefinitionIndexQuickTask : RadControlPropertyQuickTask
	{
		#region Properties

		protected override string PropertyDescription
		{
			get { return "Active ViewDefinitionIndex"; }
		}

		#endregion

		#region Methods

		public override AutomationDescriptor GetTask()
		{
			// This name must be a case in
			// ScheduleViewIntegerPropertyVerification.GetValueByProperty, which throws for any
			// other name.
			return new ScheduleViewIntegerPropertyVerification(ControlElement, Value, "ActiveViewDefinitionIndex", PropertyDescription);
		}

		public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
		{
			FrameworkElement element = (FrameworkElement)currentElement;

			Int32 value = element.CastAs<IRadScheduleView>().ActiveViewDefinitionIndex;

			Initialize("radscheduleview", element, value);
			return true;
		}

		#endregion
	}
}
