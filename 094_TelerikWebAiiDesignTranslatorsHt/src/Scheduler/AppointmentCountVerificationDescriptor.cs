/*
 * Checks how many appointments a RadScheduler holds against an expected number. The constructor
 * stores the expected count and maps the control name to RadScheduler. ExtractData then reads
 * Appointments.Count from the live element into the value store under "AppointmentCount". Verify
 * reads that key back and passes it, with the expected count, to the base class's
 * GenerateVerificationResult; the step's wording names the CompareType inherited from that base.
 * ToCode emits code for the same Appointments.Count path.
 */
using System;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;
using System.Runtime.Serialization;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;
using System.ComponentModel;

namespace Telerik.WebAii.Design.Translators.Html.Scheduler
{

    /// <summary>
    /// Verification descriptor that encapsulates the logic of verifying the appointment count of a Scheduler.  
    /// </summary>
    [DataContract(
     Name = "AppointmentsCountVerificationDescriptor",
     Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadScheduler")]
    [Serializable]
    public class AppointmentCountVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        /// <summary>
        /// Expected appointment count, saved and loaded through the AppointmentCount property and
        /// its DataMember name.
        /// </summary>
        private int count;

        /// <summary>
        /// Used when a saved step is loaded; count stays 0 until deserialization sets
        /// AppointmentCount.
        /// </summary>
        public AppointmentCountVerificationDescriptor()
            : base()
        {
        }

        public AppointmentCountVerificationDescriptor(Element scheduler, int count) : base(scheduler)
        {
            this.count = count;
            // Maps the control name to RadScheduler, the type that both ExtractData and ToCode
            // work against.
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadScheduler));
        }

        /// <summary>
        /// gets or sets the appointment count
        /// </summary>
        [DataDriven]
        [SentenceParam("count", IsExtractedValue = true)]
        [DataMember(Name = "AppointmentCount")]
        [Category("Behavior")]
        [Description("Get or set the appointment count to validate.")]
        public int AppointmentCount
        {
            get { return count; }
            set
            {
                count = value;
                // This name matches the property, its DataMember name and the value-store key used
                // by ExtractData and Verify.
                OnPropertyChanged("AppointmentCount");
            }
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        protected override string Description
        {
            get
            {

                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "appointment count";
                }

                // For example, with AppointmentCount 3 this gives "appointment count
                // '<CompareType>' '3'.".
                return string.Format("appointment count '{0}' '{1}'.",
                CompareType.ToString(),
                this.AppointmentCount.ToString());
            }
        }

        /// <summary>
        /// Gets the failure message.
        /// </summary>
        protected override string FailureMessage
        {
            get { return string.Format("{0}: appointment count '{1}' verification failed", "RadScheduler", CompareType); }
        }

        #region IElementDataExtractor Members

        /// <summary>
        /// Extracts the data.
        /// </summary>
        /// <param name="targetHost">The target host.</param>
        /// <param name="dataStore">The data store.</param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Counts the appointments on the live scheduler at extraction time; the key below must
            // stay equal to the one Verify reads.
            int count = ControlElement.As<RadScheduler>().Appointments.Count;
            dataStore.Add("AppointmentCount", count);
        }
       
        /// <summary>
        /// Verifies using the specified data store.
        /// </summary>
        /// <param name="dataStore">The data store.</param>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int actual = dataStore.GetValue<int>("AppointmentCount");
            // BindData lets a data-driven run supply the expected count in place of
            // AppointmentCount.
            int expected = this.BindData<int>("AppointmentCount");
            return GenerateVerificationResult(actual, expected);
        }

        /// <summary>
        /// Gets the quick tasks.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new SchedulerAppointmentCountQuickTask() };
        }

        /// <summary>
        /// To the code.
        /// </summary>
        public override void ToCode()
        {
            // Emits code that reads Appointments.Count on the RadScheduler, tied to the
            // AppointmentCount value.
            ToCode(typeof(RadScheduler), "Appointments.Count", "AppointmentCount", true);
        }

        #endregion
    }
}
