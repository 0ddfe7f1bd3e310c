using System;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using System.ComponentModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design;
using ArtOfTest.Common;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.WebAii.ObjectModel;
using System.Runtime.Serialization;

namespace Telerik.WebAii.Design.Translators.Html.Scheduler
{
    #region SchedulerResourceVerificationDescriptor class

    /// <summary>
    /// Provides a descriptor for verifying the resources used in RadScheduler(MultiDay, MonthView)
    /// </summary>
    [DataContract(Name = "SchedulerResourcesVerificationDescriptor",
	Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadScheduler")]
    [Serializable]
    public class SchedulerResourcesVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Fields

        /// <summary>
        /// All resource types held as one string and compared as a single value, not item by item.
        /// </summary>
        string resourcesString;

        #endregion

        #region Constructors

        public SchedulerResourcesVerificationDescriptor() : base() { }

        /// <summary>
        /// Recording-time constructor. It captures the live resource types string and registers
        /// RadScheduler as the target control type.
        /// </summary>
        public SchedulerResourcesVerificationDescriptor(Element scheduler, string value) : base(scheduler) 
		{
			this.resourcesString = value;
			this.TargetsCustomControlTypes.Add(ControlName,typeof(RadScheduler));
		}
        #endregion

        #region Public properties

        /// <summary>
        /// ReadOnly only affects the property grid. The setter still stores the value and raises
        /// change notification.
        /// </summary>
        [Category("Behavior")]
        [Description("Returns the different resources types as string.")]
        [ReadOnly(true)]
        [DataMember(Name = "Resources")]
        [SentenceParam("resources")]
        public string Resources
        {
            get { return resourcesString; }
            set
            {
                resourcesString = value;
                this.OnPropertyChanged("Resources");
            }
        }
        #endregion

        #region Protected Members

        protected override string Description
        {
            get 
            {
				// An extraction step only reads the value, so its description leaves out is/is not
				// and the list.
				if(StepType == AutomationDescriptorType.Extraction)
				{
					return "The list of available resource types";
				}				
				
				// Example: with Is, this reads "The list of available resource types is " followed
				// by the Resources string.
				return string.Format(
				"The list of available resource types {0} {1}",
				IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not",
				this.Resources);			}
        }

        protected override string FailureMessage
        {
            get { return "RadScheduler resource types verification failed!"; }
        }
        #endregion

        #region Public Members
        
        /// <summary>
        /// Extracts the different resource types as string
        /// </summary>
        /// <param name="targetHost">Add-in host that the value will be queried from.</param>
        /// <param name="dataStore">Local value store for the code to store the extracted values.</param>
        /// <remarks>
        /// Extracted value must be stored in this descriptor instance since it will be the one
        /// verifying it. 
        /// </remarks>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key "Resources" is shared by ExtractData, Verify, BindData and BindDataCode. All
            // four must use the same name.
            dataStore.Add("Resources", this.ControlElement.As<RadScheduler>().ResourceTypesString);
        }

        /// <summary>
        /// Verifies the scheduler resource types in a single string
        /// </summary>
        /// <param name="dataStore"></param>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected value is the resource string for both Is and IsNot;
            // GenerateVerificationResult applies IsOrIsNot.
            string expectedValue = this.BindData<string>("Resources");
            string actual = dataStore.GetValue<string>("Resources");
            
            return this.GenerateVerificationResult(actual, expectedValue);
        }

        /// <summary>
        /// Quick tasks for this descriptors
        /// </summary>
        /// <returns></returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new Scheduler.ResourcesQuickTask() };
        }

        public override void ToCode()
		{
			// BindDataCode is given the Resources property name, not its current value as the
			// inline form text descriptor does.
			ToCode(typeof(RadScheduler), "ResourceTypesString", this.BindDataCode("Resources"));
		}

        #endregion
    }
    #endregion SchedulerResourceVerificationDescriptor class
}
