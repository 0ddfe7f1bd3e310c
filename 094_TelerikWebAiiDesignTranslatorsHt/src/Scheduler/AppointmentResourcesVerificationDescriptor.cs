/*
 * Verifies the resource string of one scheduler appointment against an expected string. The
 * constructor takes the appointment element, its text and the expected resources, and maps the
 * control name to SchedulerAppointment. ExtractData copies the appointment's ResourceString into
 * the value store under "Resources". Verify then reads that key back and compares it with the
 * Resources property, and IsOrIsNot decides whether a match passes. Text only labels the step in
 * its description and takes no part in the check.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using System.Drawing.Design;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common;
using System.ComponentModel;

namespace Telerik.WebAii.Design.Translators.Html.Scheduler
{
    /// <summary>
    /// Verification descriptor that encapsulates the logic of verifying the resources of an appointment.  
    /// </summary>    
    [DataContract(
     Name = "AppointmentResourcesVerificationDescriptor",
     Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadScheduler")]
    [Serializable]
    public class AppointmentResourcesVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Expected resource string; Verify compares the extracted value against it.
        /// </summary>
        private string resourcesString;
        /// <summary>
        /// Appointment text, used only to label the step.
        /// </summary>
        private string text;
        
        /// <summary>
        /// Needed to load a saved step; both fields stay null until deserialization sets them.
        /// </summary>
        public AppointmentResourcesVerificationDescriptor()
            : base()
        {
        }

        /// <summary>
        /// The second argument is the appointment text and the third is the expected resources.
        /// Swapping them would compare the resources against the text.
        /// </summary>
        public AppointmentResourcesVerificationDescriptor(Element appointment, string text,string value)
            : base("Appointment", appointment)
        {
            this.resourcesString = value;
            this.text = text;
            // Maps the control name to SchedulerAppointment, the type that ExtractData reads
            // ResourceString from.
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(SchedulerAppointment));
        }
        /// <summary>
        /// gets or sets the resources string
        /// </summary>
        [Category("Behavior")]
        [DataMember(Name = "Resources")]
        [ReadOnly(true), Description("Returns the different resources as string.")]
        public string Resources
        {
            get { return resourcesString; }
            // ReadOnly(true) only stops editing in a property grid; code and deserialization can
            // still set this value.
            set
            {
                resourcesString = value;
                OnPropertyChanged("Resources");
            }
        }
        /// <summary>
        /// Appointment Text
        /// </summary>
        [Category("Behavior")]
        [DataMember]
        [DataDriven]
        [Description("The appointment text to verify")]
        public string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                this.text = value;
                OnPropertyChanged("Text");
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
                    // Extraction steps only name the appointment, for example "'Meeting' list of
                    // available resources".
                    return string.Format("'{0}' list of available resources", Text);
                }

                // For example, Text "Meeting", Is and Resources "Room A" give "'Meeting' list of
                // available resources is Room A"; unlike Text, Resources is not quoted.
                return string.Format(
                    "'{0}' list of available resources {1} {2}", Text, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not",Resources);
            }
        }

        /// <summary>
        /// Gets the failure message.
        /// </summary>
        protected override string FailureMessage
        {
            get { return "Appointment resources verification failed!"; }
        }

        #region IElementDataExtractor Members

        /// <summary>
        /// Extracts the data.
        /// </summary>
        /// <param name="targetHost">The target host.</param>
        /// <param name="dataStore">The data store.</param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
                // Reads the resource string from the live appointment; this key must match the one
                // Verify reads.
                dataStore.Add("Resources", ControlElement.As<SchedulerAppointment>().ResourceString);
        }
       
        
        /// <summary>
        /// Verifies using the specified data store.
        /// </summary>
        /// <param name="dataStore">The data store.</param>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The resource string is compared exactly; GenerateVerificationResult applies IsOrIsNot.
            string expected = Resources.ToString();
            string actual = dataStore.GetValue<string>("Resources");
            return GenerateVerificationResult(actual, expected);
        }

        /// <summary>
        /// Gets the quick tasks.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new AppointmentResourcesQuickTask() };
        }

        /// <summary>
        /// To the code.
        /// </summary>
        public override void ToCode()
        {
            // The generated code targets ResourceString and binds the expected value through the
            // Resources name, whereas Verify reads the Resources property directly.
            ToCode(typeof(SchedulerAppointment), "ResourceString", this.BindDataCode("Resources"));
        }

        #endregion
    }
}
