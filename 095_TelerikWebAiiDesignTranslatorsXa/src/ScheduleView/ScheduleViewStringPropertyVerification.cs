/*
 * Defines a string verification step on a RadScheduleView that compares its DateHeaderText. The
 * default sentence parameter 'date header text' is resolved through the description map to
 * 'DateHeaderText', the one name GetValueByProperty reads. GetQuickTasks offers the date header
 * quick task, which builds this same descriptor from the live value.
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
	#region ScheduleViewStringPropertyVerification

	[DataContract(Name = "RadScheduleViewStringPropertyVerification")]
	[Serializable]
	[Sentence("ScheduleView Text", "{PropertyDescription}{Comparison}{Value}")]
	public class ScheduleViewStringPropertyVerification
		: RadControlStringPropertyVerificationDescriptor, IQuickTasks
	{
		#region Constructors

		/// <summary>
		/// DataContract constructor. Do not use.
		/// </summary>
		public ScheduleViewStringPropertyVerification()
			: base("radscheduleview", typeof(IRadScheduleView))
		{
		}

		/// <summary>
		/// Constructor used by the translator code to initiate the verification
		/// in the most recently active script/step.
		/// </summary>
		public ScheduleViewStringPropertyVerification(FrameworkElement element, object value,
			string propertyName, string propertyDescription)
			: base("radscheduleview", element, value, typeof(IRadScheduleView), propertyName, propertyDescription)
		{
		}

		#endregion
	
		#region Methods

		public IQuickTask[] GetQuickTasks()
		{
			return new IQuickTask[] { new ScheduleViewDateHeaderTextQuickTask() };
		}

		protected override void InitializeDescriptionPropertyReference()
		{
			// The key matches ScheduleViewDateHeaderTextQuickTask.PropertyDescription, so
			// descriptors built by that quick task carry a mapped description.
			DescriptionPropertyReference["date header text"] = "DateHeaderText";
		}

		protected override void InitializeDefaultSentenceLoadParameters()
		{
			DefaultSentenceLoadParameters["PropertyDescription"] = "date header text";
		}

		protected override object GetValueByProperty(string name)
		{
			IRadScheduleView element = ControlElement.CastAs<IRadScheduleView>();

			// Any name other than DateHeaderText throws InvalidOperationException with the name in
			// the message. A new entry in the description map therefore needs a matching case
			// here.
			switch(name)
			{
				case "DateHeaderText":
					return element.DateHeaderText;
				default:
					throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
			}
		}

		#endregion
	}

	#endregion
}
