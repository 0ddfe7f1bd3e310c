/*
 * Defines a string verification step for a schedule view appointment element that compares the
 * appointment's Subject text. The sentence template takes PropertyDescription from the default
 * parameter 'subject', and the description map resolves that to the property name 'Subject'.
 * GetValueByProperty then reads that property from the located element. GetQuickTasks offers the
 * subject quick task, whose GetTask builds this same descriptor from the live value.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.ScheduleView
{
	#region AppointmentElementStringPropertyVerification

	[DataContract(Name = "RadScheduleViewAppointmentElementStringPropertyVerification")]
	[Serializable]
	[Sentence("Appointment Text", "{PropertyDescription}{Comparison}{Value}")]
	public class AppointmentElementStringPropertyVerification
		: RadControlStringPropertyVerificationDescriptor, IQuickTasks
	{
		#region Constructors

		/// <summary>
		/// DataContract constructor. Do not use.
		/// </summary>
		public AppointmentElementStringPropertyVerification()
			: base("appointmentitem", typeof(IAppointmentElement))
		{
		}

		/// <summary>
		/// Constructor used by the translator code to initiate the verification
		/// in the most recently active script/step.
		/// </summary>
		public AppointmentElementStringPropertyVerification(FrameworkElement element, object value,
			string propertyName, string propertyDescription)
			: base("appointmentitem", element, value, typeof(IAppointmentElement), propertyName, propertyDescription)
		{
		}

		#endregion
	
		#region Methods

		public IQuickTask[] GetQuickTasks()
		{
			return new IQuickTask[] { new AppointmentElementSubjectQuickTask() };
		}

		protected override void InitializeDescriptionPropertyReference()
		{
			// The key here, the default sentence parameter and the quick task's
			// PropertyDescription are all the same string, 'subject'.
			DescriptionPropertyReference["subject"] = "Subject";
		}

		protected override void InitializeDefaultSentenceLoadParameters()
		{
			DefaultSentenceLoadParameters["PropertyDescription"] = "subject";
		}

		protected override object GetValueByProperty(string name)
		{
			// Subject is returned whatever name is passed, since subject is the only property this
			// descriptor maps.
			IAppointmentElement element = ControlElement.CastAs<IAppointmentElement>();

			return element.Subject;
		}

		#endregion
	}

	#endregion
}
