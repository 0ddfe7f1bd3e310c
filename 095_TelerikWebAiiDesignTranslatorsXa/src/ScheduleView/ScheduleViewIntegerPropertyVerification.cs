/*
 * Defines an integer verification step on a RadScheduleView that compares its
 * ActiveViewDefinitionIndex. The description 'Active ViewDefinitionIndex' is both the default
 * sentence parameter and the key in the description map. That map resolves it to the property name
 * that GetValueByProperty switches on. ScheduleViewActiveViewDefinitionIndexQuickTask builds this
 * descriptor with the same property name and description.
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
	#region ScheduleViewIntegerPropertyVerification

	[DataContract(Name = "ScheduleViewIntegerPropertyVerification")]
	[Serializable]
	[Sentence("Appointment Number", "{PropertyDescription}{Comparison}{Value}")]
	public class ScheduleViewIntegerPropertyVerification
		: RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
	{
		#region Constructors

		/// <summary>
		/// DataContract constructor. Do not use.
		/// </summary>
		public ScheduleViewIntegerPropertyVerification()
			: base("radscheduleview", typeof(IRadScheduleView))
		{
		}

		/// <summary>
		/// Constructor used by the translator code to initiate the verification
		/// in the most recently active script/step.
		/// </summary>
		public ScheduleViewIntegerPropertyVerification(FrameworkElement element, object value,
			string propertyName, string propertyDescription)
			: base("radscheduleview", element, value, typeof(IRadScheduleView), propertyName, propertyDescription)
		{
		}

		#endregion
	
		#region Methods

		public IQuickTask[] GetQuickTasks()
		{
			return new IQuickTask[] { new ScheduleViewActiveViewDefinitionIndexQuickTask() };
		}

		protected override void InitializeDescriptionPropertyReference()
		{
			// The key matches the default parameter below and the quick task's PropertyDescription
			// character for character, including the space.
			DescriptionPropertyReference["Active ViewDefinitionIndex"] = "ActiveViewDefinitionIndex";
		}

		protected override void InitializeDefaultSentenceLoadParameters()
		{
			DefaultSentenceLoadParameters["PropertyDescription"] = "Active ViewDefinitionIndex";
		}

		protected override object GetValueByProperty(string name)
		{
			IRadScheduleView element = ControlElement.CastAs<IRadScheduleView>();

			// Only ActiveViewDefinitionIndex is handled. Any other name throws
			// InvalidOperationException naming the property, for example a name added to the
			// description map without a case here.
			switch(name)
			{
				case "ActiveViewDefinitionIndex":
					return element.ActiveViewDefinitionIndex;
				default:
					throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
			}
		}

		#endregion
	}

	#endregion
}
